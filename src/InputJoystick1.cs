/*
 * IInput bound to the Input Manager names ending in J1; each name must exist in the project's
 * input settings, or Unity's Input calls throw.
 */
using UnityEngine;

public class InputJoystick1 : IInput
{
    public Player Player { get; set; }

    public string HorizontalInput => "HorizontalJ1";

    public string VerticalInput => "VerticalJ1";

    public string FireInput => "FireJ1";

    public string CancelInput => "CancelJ1";

    public string PauseInput => "PauseJ1";
}
