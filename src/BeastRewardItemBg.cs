/// <summary>
/// Reward item backgrounds valued one to five; the default zero names none.
/// </summary>
public enum BeastRewardItemBg
{
    绿色 = 1,
    蓝色 = 2,
    紫色 = 3,
    金色 = 4,
    预设 = 5
}
