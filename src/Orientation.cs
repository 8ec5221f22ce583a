/// <summary>
/// One step on the grid. Up and Down change y, Right and Left change x.
/// </summary>
public enum Orientation
{
    Stay,
    Up,
    Down,
    Right,
    Left
}
