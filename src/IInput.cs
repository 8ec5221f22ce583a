/// <summary>
/// One input device: the player it drives and the names of its axes and buttons.
/// </summary>
public interface IInput
{
    Player Player { get; set; }

    string HorizontalInput { get; }

    string VerticalInput { get; }

    string FireInput { get; }

    string CancelInput { get; }

    string PauseInput { get; }
}
