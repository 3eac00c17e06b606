/// <summary>The ways of earning activity points (ActiveValueSrcConfig.SourceID).</summary>
public enum ActiveValueSrcID
{
    SignIn = 1,
    EnterGame = 2,
    PlayingBossGame = 3,
}
