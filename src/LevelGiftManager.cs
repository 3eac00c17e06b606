/*
 * Loads the level gift config into a static map from each level to its gift entries. It reloads
 * whenever the config loader reports that this config was upgraded.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGiftManager
{
    static Dictionary<int, List<LevelGiftItem>> rewardItems = new Dictionary<int, List<LevelGiftItem>>();

    static string CfgName = "levelGiftCfg";
	
	public static void Initialize()
    {
		LoadCfg();
    }

    static void LoadCfg()
    {
        List<LevelGiftItem> items = new List<LevelGiftItem>();
        FileUtil.loadConfig(CfgName, ref items, OnCfgUpgradeResult, false);

        // A null or empty load leaves the previous map untouched, and only non-empty data replaces
        // it.
        if (items != null && items.Count > 0)
        {
            rewardItems.Clear();

            LevelGiftItem item;

            for (int i = 0, length = items.Count; i < length; i++)
            {
                item = items[i];

                // Entries that share a level are appended in file order.
                if (!rewardItems.ContainsKey(item.level))
                {
                    rewardItems.Add(item.level, new List<LevelGiftItem>());
                }

                rewardItems[item.level].Add(item);
            }
        }
    }

	static void OnCfgUpgradeResult(string name)
	{
		if (name == CfgName)
		{
            LoadCfg();
		}
	}
}
