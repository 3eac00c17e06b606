/// <summary>The move that gets the runner past an obstacle unhurt.</summary>
public enum TriggerType
{
    普通,
    上跳,
    下滑
}
