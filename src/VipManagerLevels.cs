/// <summary>
/// The VIP levels as the menu, the restore of purchases and the gift panels use them: the level is
/// the VIP item's (803) level, one step up at a time or straight to a level.
/// </summary>
public partial class VipManager
{
    public const int VIP_ITEM_ID = 803;

    public int getVipLevel()
    {
        return m_VipLevel;
    }

    public bool hasNextLevel()
    {
        return m_DicVipData.ContainsKey(m_VipLevel + 1);
    }

    public void levelUp()
    {
        if (hasNextLevel()) VipLevelUpToLevel(m_VipLevel + 1);
    }

    /// <summary>Never lowers the level; a level without config is refused.</summary>
    public void VipLevelUpToLevel(int level)
    {
        if (level <= m_VipLevel || !m_DicVipData.ContainsKey(level)) return;
        Item vipItem = ItemManager.instance.GetItem(VIP_ITEM_ID);
        if (vipItem.Count <= 0) ItemManager.instance.AddItem(VIP_ITEM_ID, 1);
        ItemManager.instance.UpgradeItemTo(VIP_ITEM_ID, level);
    }

    /// <summary>The VIP level the player can buy next (null at the top level); the VIP config binds no item to it.</summary>
    public static VipMessage getBuyMessage()
    {
        if (instance == null || !instance.hasNextLevel()) return null;
        VipData data = instance.GetVipDataByLevel(instance.m_VipLevel + 1);
        return new VipMessage { vipLevel = data.level, payId = data.unlockPayID };
    }
}
