/// <summary>
/// Cast to int, it indexes the map's list of character amounts.
/// </summary>
public enum Difficulty
{
    Easy,
    Normal,
    Hard
}
