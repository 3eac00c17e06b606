/*
 * A lazy singleton over the wing table. On first access it loads WingConfig and sorts the wings by
 * showIndex. Lookups then return the first wing that matches an item id or a showIndex, so the
 * sort decides which wing wins when two share an item id.
 */
using System.Collections.Generic;

/// <summary>The wings: the wing table (Resources/WingConfig), one wing a role, found by item or by showIndex.</summary>
public class WingManger
{
    public const string ConfigName = "WingConfig";

    static WingManger s_instance;
    public static WingManger instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new WingManger();
                FileUtil.loadConfig(ConfigName, ref s_instance.m_Wings, null, false);
                s_instance.m_Wings.Sort((a, b) => a.showIndex.CompareTo(b.showIndex));
            }
            return s_instance;
        }
    }

    List<WingConfig> m_Wings = new List<WingConfig>();

    public int getWingCount() { return m_Wings.Count; }
    public WingConfig getWingAttrsByItemID(int itemId) { return m_Wings.Find(w => w.itemID == itemId); }
    public WingConfig getWingAttrsByItemIDByIndex(int showIndex) { return m_Wings.Find(w => w.showIndex == showIndex); }

}
