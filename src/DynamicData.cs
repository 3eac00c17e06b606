/// <summary>The current run's figures, shared with whoever shows them.</summary>
public static class DynamicData
{
    public static float RunTime;
    public static float RunScore;
    public static float RunDistance;
}
