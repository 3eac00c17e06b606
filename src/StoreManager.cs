using System.Collections.Generic;

/// <summary>
/// The store's goods: the coin and diamond packs of the charge table (plain charges without a tag), each
/// as a StoreItemModel with its price, what it grants and its icon.
/// </summary>
public class StoreManager
{
    private static StoreManager s_Instance;
    public static StoreManager instance { get { return s_Instance ?? (s_Instance = new StoreManager()); } }

    private readonly List<StoreItemModel> m_Items = new List<StoreItemModel>();

    private StoreManager()
    {
        List<chargeConfig> charges = new List<chargeConfig>();
        FileUtil.loadConfig(PaymentManager.ConfigName, ref charges, null, false);
        foreach (chargeConfig c in charges)
        {
            if (c.type != ChargeType.NORMAL || c.tag != "" || c.itemId <= 0) continue;
            string icon = ItemManager.instance.GetItem(c.itemId).spriteName;
            m_Items.Add(new StoreItemModel
            {
                ID = c.chargeId, itemId = c.itemId, count = c.nums, price = c.money + "元", title = c.desc, desc = c.desc,
                description = c.desc, bigIconName = icon, smallIconName = icon, buttonIconName = icon, iconConfirm = icon
            });
        }
    }

    public StoreItemModel getStoreItemByIndex(int index)
    {
        return m_Items[index];
    }

    /// <summary>The smallest pack of the item that grants at least count, else its largest.</summary>
    public StoreItemModel getStoreItemByItemIDCount(int itemId, int count)
    {
        StoreItemModel best = null;
        foreach (StoreItemModel m in m_Items)
        {
            if (m.itemId != itemId) continue;
            if (best == null || (m.count >= count && (best.count < count || m.count < best.count)) || (best.count < count && m.count > best.count))
                best = m;
        }
        return best;
    }
}
