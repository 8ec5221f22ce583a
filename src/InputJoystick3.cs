/*
 * IInput for the third joystick; its J3 axis and button names must be defined in the Input Manager
 * for Input lookups to work.
 */
using UnityEngine;

public class InputJoystick3 : IInput
{
    public Player Player { get; set; }

    public string HorizontalInput => "HorizontalJ3";

    public string VerticalInput => "VerticalJ3";

    public string FireInput => "FireJ3";

    public string CancelInput => "CancelJ3";

    public string PauseInput => "PauseJ3";
}
