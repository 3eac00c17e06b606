/// <summary>
/// The base of the events sent through GameEventDispatcher; name is the tag listeners register under.
/// </summary>
public class GameEvent
{
    public const string EVT_TAG = "GameEvent";
    public string name;

    public GameEvent()
    {
        name = GetType().Name;
    }

    public GameEvent(string name)
    {
        this.name = name;
    }
}
