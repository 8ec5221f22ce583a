/*
 * IInput for the fourth joystick; its J4 axis and button names must be defined in the Input
 * Manager for Input lookups to work.
 */
using UnityEngine;

public class InputJoystick4 : IInput
{
    public Player Player { get; set; }

    public string HorizontalInput => "HorizontalJ4";

    public string VerticalInput => "VerticalJ4";

    public string FireInput => "FireJ4";

    public string CancelInput => "CancelJ4";

    public string PauseInput => "PauseJ4";
}
