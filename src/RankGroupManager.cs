/*
 * Loads the rank group table named by listName when the component wakes, then serves lookups from
 * that list through a static instance.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

public class RankGroupManager : MonoBehaviour
{
    public string listName = "RankGroupConfig";
    public static RankGroupManager instance;
    private List<RankGroup> rankGroupLst = new List<RankGroup>();
    void Awake()
    {
        // Assigned in Awake, so lookups made before this component wakes find instance null.
        instance = this;
        LoadRankGroup();  //    加载   RankGroup  的配置
    }

    /// <summary>
    /// 读取段位组配置表
    /// </summary>
    private void LoadRankGroup()
    {
        FileUtil.loadConfig<List<RankGroup>>(listName, ref rankGroupLst, null, false);
    }

    public RankGroup GetRankGroupByID(int _id)
    {
        if (rankGroupLst != null && rankGroupLst.Count > 0)
        {
            for (int i = 0; i < rankGroupLst.Count; i++)
            {
                // A match on loop index _id returns the element one position earlier, so _id 3
                // gives rankGroupLst[2]. An _id of Count or more finds no match and yields null.
                if (i == _id)
                {
                    return rankGroupLst[i-1];
                }
            }
        }
        return null;
    }

    public RankGroup GetRankGroupFirstTwoTimes()
    {

        if (rankGroupLst != null && rankGroupLst.Count > 0)
        {
            // The upper bound is exclusive, so only the last two indexes are drawn. With a single
            // group, a draw of -1 matches nothing and null is returned.
            int randomR = Random.Range(rankGroupLst.Count - 2, rankGroupLst.Count);
            for (int i = 0; i < rankGroupLst.Count; i++)
            {
                if (i == randomR)
                {
                    return rankGroupLst[i ];
                }
            }
        }
        return null;
    }

    public List<RankGroup> GetRankGroupList()
    {
        // Returns the stored list itself, so changes made by callers alter the lookup data.
        return rankGroupLst;
    }
}
