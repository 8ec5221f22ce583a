/*
 * IInput for the second keyboard layout; its K2 axis and button names must be defined in the Input
 * Manager.
 */
using UnityEngine;

public class Keyboard2 : IInput
{
    public Player Player { get; set; }

    public string HorizontalInput => "HorizontalK2";

    public string VerticalInput => "VerticalK2";

    public string FireInput => "FireK2";

    public string CancelInput => "CancelK2";

    public string PauseInput => "PauseK2";
}
