/*
 * Lazy singleton that loads the rider table on first access and finds riders by item id.
 */
using System.Collections.Generic;

/// <summary>The rider table (Resources/RiderAttrs), looked up by item id.</summary>
public class RiderManager
{
    public const string ConfigName = "RiderAttrs";

    static RiderManager s_instance;
    public static RiderManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new RiderManager();
                FileUtil.loadConfig(ConfigName, ref s_instance.riders, null, false);
                // Keeps riders non-null even if the load leaves it null, so getRider can always
                // search.
                if (s_instance.riders == null) s_instance.riders = new List<RiderAttr>();
            }
            return s_instance;
        }
    }

    public List<RiderAttr> riders = new List<RiderAttr>();

    public RiderAttr getRider(int itemId)
    {
        // Returns the first rider with a matching itemID, or null when none matches.
        return riders.Find(r => r.itemID == itemId);
    }
}
