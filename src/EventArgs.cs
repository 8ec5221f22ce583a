/// <summary>
/// Abstract base for every payload passed to EventManager.Fire; it has no members.
/// </summary>
public abstract class EventArgs
{
}
