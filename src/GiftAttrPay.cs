/// <summary>
/// GiftAttr as the pay pipeline takes it (GameHelper.dealPay): a gift is bought once at its unlockPayID
/// price and grants its GiftContent ("itemId_count,...", GiftFirstBuy on the first purchase).
/// </summary>
public partial class GiftAttr : IPayData
{
    public void dealSuccess(DealReason reason, int toLevel)
    {
        string content = !string.IsNullOrEmpty(GiftFirstBuy) && !isGet() ? GiftFirstBuy : GiftContent;
        string tip = "恭喜获得：";
        if (!string.IsNullOrEmpty(content))
        {
            foreach (string entry in content.Split(','))
            {
                string[] parts = entry.Split('_');
                int id = int.Parse(parts[0]);
                int count = int.Parse(parts[1]);
                ItemManager.instance.AddItem(id, count);
                tip += "\n" + ItemManager.instance.GetItem(id).name + "x" + count;
            }
        }
        ItemManager.instance.AddItem(itemID, 1);
        UIManager.instance.showAlertTip(tip);
    }

    public int getPayConfigIDUnlock() { return unlockPayID; }
    public int getPayConfigIDUpgradeByLevel(int level) { return unlockPayID; }
    public int getPayConfigIDQuickUpgrade() { return unlockPayID; }
    public int getMaxLevel() { return 1; }
    public int getMinLevel() { return 1; }
}
