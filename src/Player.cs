/// <summary>
/// Who sends an input. Player1 must equal 1: InputManager casts ints to it.
/// </summary>
public enum Player
{
    None,
    Player1,
    Player2,
    Player3,
    Player4
}
