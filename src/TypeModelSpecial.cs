/// <summary>
/// Starts at 501, so Boss争霸 gets 502 by auto-increment.
/// </summary>
public enum TypeModelSpecial
{
	竞技场 = 501,
	Boss争霸
}
