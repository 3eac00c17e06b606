/// <summary>One level of the level mode: its id and kind, the title icon, its target and the target's unit, and its time limit.</summary>
public class ModelLevelMessage
{
    public int levelID;
    public int levelType;
    public bool isEncouragement;
    public string iconSpriteName = "";
    public string Unit = "";
    public int target;
    public int limitTime;

    /// <summary>Seconds the level allows (0 = no limit).</summary>
    public int getLimitTime() { return limitTime; }
}
