/// <summary>
/// Pay item contract extending IItemData, where getPayConfigIDQuickReborn defaults to -1 and
/// getRebornMaxCount defaults to 0 unless an implementer overrides them.
/// </summary>
public interface IPayData : IItemData
{
	void dealSuccess(DealReason reason, int toLevel);

	int getPayConfigIDUnlock();

	int getPayConfigIDUpgradeByLevel(int level);

	int getPayConfigIDQuickReborn() => -1;

	int getPayConfigIDQuickUpgrade();

	int getMaxLevel();

	int getMinLevel();

	bool isGet();

	int getRebornMaxCount() => 0;
}
