/// <summary>Which PK screen the player is on (kept as G_DataType.UIPKGameMainIndex).</summary>
public enum UIPKGameMainIndex
{
    无 = 0,
    PK赛准备界面 = 1,
}
