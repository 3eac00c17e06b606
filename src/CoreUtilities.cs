/// <summary>Scene kinds the road loader tells apart: Boot is before any theme, Bullet the theme whose roads are built from segment data.</summary>
public static class CoreUtilities
{
    public enum SceneType
    {
        Boot = 0,
        Bullet = 1
    }
}
