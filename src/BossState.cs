/// <summary>Boss phase; ScriptPlayerAction passes it as an int (0 enter, 1 fly in).</summary>
public enum BossState
{
    EnterScene,
    BossFly
}
