using System.Collections.Generic;

/// <summary>
/// A gift package sold as one item: buying it (pay config payConfigID) grants its gift items with
/// their counts and levels; the package item counts the purchases.
/// </summary>
public class PackageConfigUI : IPayData
{
    /// <summary>The package screens show the big buy button.</summary>
    public static bool s_isBigButton = true;

    public int itemID;
    public int payConfigID;
    public List<int> giftItemID = new List<int>();
    public List<int> giftItemCount = new List<int>();
    public List<int> giftItemLevel = new List<int>();

    public Item Iitem { get { return ItemManager.instance.GetItem(itemID); } }

    public List<int> getGiftItemID() { return giftItemID; }
    public List<int> getGiftItemCount() { return giftItemCount; }
    public List<int> getGiftItemLevel() { return giftItemLevel; }

    public void dealSuccess(DealReason reason, int toLevel)
    {
        string tip = "恭喜您获得";
        for (int i = 0; i < giftItemID.Count; i++)
        {
            Item item = ItemManager.instance.GetItem(giftItemID[i]);
            ItemManager.instance.AddItem(giftItemID[i], giftItemCount[i]);
            if (i < giftItemLevel.Count && giftItemLevel[i] > item.Level) ItemManager.instance.UpgradeItemTo(giftItemID[i], giftItemLevel[i]);
            tip += " " + item.name + "×" + giftItemCount[i];
        }
        ItemManager.instance.AddItem(itemID, 1);
        UIManager.instance.showAlertTip(tip);
    }

    public int getPayConfigIDUnlock() { return payConfigID; }
    public int getPayConfigIDUpgradeByLevel(int level) { return payConfigID; }
    public int getPayConfigIDQuickUpgrade() { return -1; }
    public int getMaxLevel() { return 1; }
    public int getMinLevel() { return 0; }
    public bool isGet() { return Iitem.Count > 0; }
}
