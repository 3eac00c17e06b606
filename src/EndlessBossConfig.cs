/// <summary>A boss of the endless run: met at Distance metres, its capture gives Reward ("id_count").</summary>
public class EndlessBossConfig
{
    public int BossId;
    public string BossName = "";
    public string BossIcon = "";
    public float Distance;
    public string Reward = "";
}
