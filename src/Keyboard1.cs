/*
 * IInput for the first keyboard layout; its K1 axis and button names must be defined in the Input
 * Manager.
 */
using UnityEngine;

public class Keyboard1 : IInput
{
    public Player Player { get; set; }

    public string HorizontalInput => "HorizontalK1";

    public string VerticalInput => "VerticalK1";

    public string FireInput => "FireK1";

    public string CancelInput => "CancelK1";

    public string PauseInput => "PauseK1";
}
