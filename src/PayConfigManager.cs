using System.Collections.Generic;

/// <summary>The pay table (Resources/PayConfig), read once, by payConfigId.</summary>
public static class PayConfigManager
{
    public const string ConfigName = "PayConfig";
    private static Dictionary<int, PayConfigItem> s_Configs;

    private static Dictionary<int, PayConfigItem> Configs
    {
        get
        {
            if (s_Configs == null)
            {
                List<PayConfigItem> rows = new List<PayConfigItem>();
                FileUtil.loadConfig(ConfigName, ref rows, null, false);
                s_Configs = new Dictionary<int, PayConfigItem>();
                foreach (PayConfigItem row in rows) s_Configs[row.payConfigId] = row;
            }
            return s_Configs;
        }
    }

    internal static bool HasPayConfig(int payConfigId)
    {
        return Configs.ContainsKey(payConfigId);
    }

    /// <summary>The row of that id; an id the table lacks gives a row with no price, which nothing can be bought with.</summary>
    public static PayConfigItem getPayConfig(int payConfigId)
    {
        PayConfigItem row;
        return Configs.TryGetValue(payConfigId, out row) ? row : new PayConfigItem { payConfigId = payConfigId };
    }
}
