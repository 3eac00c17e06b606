/// <summary>
/// An empty GameEvent subclass, distinct from other events only by its type.
/// </summary>
public class GameDataChangeEvent : GameEvent
{
}
