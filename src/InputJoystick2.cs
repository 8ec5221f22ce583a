/*
 * IInput for the second joystick, using Input Manager names ending in J2, which must be defined in
 * the project's input settings.
 */
using UnityEngine;

public class InputJoystick2 : IInput
{
    public Player Player { get; set; }

    public string HorizontalInput => "HorizontalJ2";

    public string VerticalInput => "VerticalJ2";

    public string FireInput => "FireJ2";

    public string CancelInput => "CancelJ2";

    public string PauseInput => "PauseJ2";
}
