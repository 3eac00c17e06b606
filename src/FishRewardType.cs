/// <summary>
/// The first member is set to 3 and the rest count up, so the three members are 3, 4 and 5.
/// </summary>
public enum FishRewardType
{
	鱼群 = 3,
	鲨鱼,
	鱼群2
}
