using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inventory: every item of the item table (Resources/ItemConfig) with its count and level. The
/// table gives a new player's gear (the coins, diamonds and props come from DataConvert's first-start
/// conversion); every change is saved through PlayerUtils and raises
/// ItemCountChangeEvent or ItemUpgradeEvent. An id the table lacks is a blank item with count 0.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public const string ConfigName = "ItemConfig";
    public static ItemManager instance;

    private readonly Dictionary<int, Item> m_Items = new Dictionary<int, Item>();

    void Awake()
    {
        instance = this;
        LoadConfig();
    }

    private void LoadConfig()
    {
        List<Item> configs = new List<Item>();
        FileUtil.loadConfig(ConfigName, ref configs, null, false);
        m_Items.Clear();
        foreach (Item row in configs)
        {
            m_Items[row.itemId] = Load(row);
        }
    }

    private static Item Load(Item row)
    {
        row.Count = PlayerUtils.GetInt(CountKey(row.itemId), row.Count);
        row.Level = PlayerUtils.GetInt(LevelKey(row.itemId), row.Level);
        return row;
    }

    private static string CountKey(int itemId) { return "item_count_" + itemId; }
    private static string LevelKey(int itemId) { return "item_level_" + itemId; }

    public Item GetItem(int itemId)
    {
        Item item;
        if (!m_Items.TryGetValue(itemId, out item))
        {
            item = Load(new Item { itemId = itemId });
            m_Items[itemId] = item;
        }
        return item;
    }

    public Item GetItem(ItemID itemId) { return GetItem((int)itemId); }

    /// <summary>The kinds of item that have a level table; each table's levels start at 1 (minLevel).</summary>
    static readonly string[] LevelledTags = { "role", "pet", "equipment", "wing", "ship", "shoes", "skill" };
    const int MinLevel = 1;

    /// <summary>
    /// Adds count (negative takes away) and saves the new count. An item with levels that becomes owned
    /// stands at least at its first level.
    /// </summary>
    public void AddItem(int itemId, int count)
    {
        Item item = GetItem(itemId);
        bool becomesOwned = item.Count <= 0 && item.Count + count > 0;
        item.Count += count;
        PlayerUtils.Save(CountKey(itemId), item.Count);
        if (becomesOwned && item.Level < MinLevel && System.Array.IndexOf(LevelledTags, item.tag) >= 0) UpgradeItemTo(itemId, MinLevel);
        GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent((ItemID)itemId, count));
    }

    public void AddItem(ItemID itemId, int count) { AddItem((int)itemId, count); }

    public void AddItem(int itemId) { AddItem(itemId, 1); }

    /// <summary>Spends count of the item and logs the spending; with too few it spends nothing and answers false.</summary>
    public bool UseItem(int itemId, int count)
    {
        if (!UseItemWithoutLog(itemId, count)) return false;
        PayLogInfo intent = LogSender.curPayLog;
        if (AldeniaManager.instance != null && AldeniaManager.instance.logSender != null)
        {
            int forItem = intent != null ? intent.itemId : itemId;
            AldeniaManager.instance.logSender.sendConsumeLog(false, "", itemId, forItem, GetItem(forItem).Level, count,
                intent != null ? (int)intent.path : -1, intent != null ? intent.level : -1);
        }
        return true;
    }

    public bool UseItem(ItemID itemId, int count) { return UseItem((int)itemId, count); }

    public bool UseItemWithoutLog(int itemId, int count)
    {
        if (count < 0 || GetItem(itemId).Count < count) return false;
        AddItem(itemId, -count);
        return true;
    }

    /// <summary>Sets the item's level and saves it.</summary>
    public void UpgradeItemTo(int itemId, int level)
    {
        Item item = GetItem(itemId);
        int from = item.Level;
        item.Level = level;
        PlayerUtils.Save(LevelKey(itemId), level);
        GameEventDispatcher.dispatcherEvent(this, new ItemUpgradeEvent((ItemID)itemId, from, level));
    }

    /// <summary>A free-standing copy of the item with the given count (and level), for prices and rewards.</summary>
    public Item CloneItem(int itemId, int count, int level)
    {
        Item clone = GetItem(itemId).Clone();
        clone.Count = count;
        clone.Level = level;
        return clone;
    }

    public Item CloneItem(int itemId, int count)
    {
        return CloneItem(itemId, count, GetItem(itemId).Level);
    }
}
