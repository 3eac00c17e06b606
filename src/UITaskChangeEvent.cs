/// <summary>
/// A GameEvent that carries the id of the current task.
/// </summary>
public class UITaskChangeEvent : GameEvent
{
    public int curTaskId;

    public UITaskChangeEvent(int curTaskId)
    {
        this.curTaskId = curTaskId;
    }
}
