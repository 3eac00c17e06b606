/// <summary>
/// Two boss kinds: ForestBoss is 0 and CityBoss is 1.
/// </summary>
public enum BossType
{
    ForestBoss,
    CityBoss
}
