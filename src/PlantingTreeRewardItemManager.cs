/*
 * Loads reward entries from the "PlantingTreeConfig" config in Awake and exposes them through a
 * static instance. Callers fetch an entry by its list position, then read a rate or a count for a
 * level from its RateInLevel string. That string holds comma-separated level entries in
 * "rate_count" form, indexed from level 0.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlantingTreeRewardItem
{
    public int ID;
    public int itemID;
    public string Name;
    public string Desc;
    public string RateInLevel;
}

public class PlantingTreeRewardItemManager : MonoBehaviour {

    private List<PlantingTreeRewardItem> treeList = new List<PlantingTreeRewardItem> ();
    private const string configName = "PlantingTreeConfig";
    public static PlantingTreeRewardItemManager instance;
	void Awake () {
        // The static instance is assigned before the list loads, and whichever manager runs Awake
        // last becomes the instance.
        instance = this;
        LoadConfig();
    }

    private void LoadConfig()
    {
        FileUtil.loadConfig(configName, ref treeList);
    }

    /// <summary>
    /// Matches _id against the list position, not the ID field. Returns null for an empty list or
    /// an out-of-range _id.
    /// </summary>
    public PlantingTreeRewardItem GetPlantingTreeRewardItemByID(int _id)
    {
        if (treeList != null && treeList.Count>0)
	    {
            for (int i = 0; i < treeList.Count; i++)
            {
                if (i == _id)
                {
                    return treeList[i];
                }
            }
	    }
        return null;
    }

    public List<PlantingTreeRewardItem> GetPlantingTreeRewardItemList()
    {
        return treeList;
    }

    /// <summary>
    /// Splits RateInLevel on commas and returns the number before '_' in the entry at index _level;
    /// for example, "30_2,50_3" at level 1 gives 50. Returns -1 for a null item or a level past the
    /// last entry, and int.Parse throws on a non-numeric part.
    /// </summary>
    public int GetRateByLevel(PlantingTreeRewardItem _item, int _level)
    {
        string[] arr = null;
        string[] arr_inner = null;
        if (_item != null)
        {
            arr = _item.RateInLevel.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                arr_inner = arr[i].Split('_');
                if (i == _level)
                {
                    return int.Parse(arr_inner[0]);
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Uses the same lookup as GetRateByLevel but returns the number after '_'. "30_2,50_3" at
    /// level 0 gives 2, an entry such as "40" with no '_' gives 0, and a missing level gives -1.
    /// </summary>
    public int GetCountByLevel(PlantingTreeRewardItem _item, int _level)
    {
        string[] arr = null;
        string[] arr_inner = new string[2];
        if (_item != null)
        {
            arr = _item.RateInLevel.Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                arr_inner = arr[i].Split('_');
                if (i == _level)
                {
                    if (arr_inner.Length >= 2)
                    {
                        return int.Parse(arr_inner[1]);
                    }
                    else
                        return 0;
                }
            }
        }
        return -1;
    }
}
