/// <summary>
/// One row of ElectricLotteryConfig: a reward string, its real weight and its shown weight.
/// </summary>
[System.Serializable]
public class ElectricLotteryConfig
{
    public string reward;
    public int probality;
    public int showProablity;
}
