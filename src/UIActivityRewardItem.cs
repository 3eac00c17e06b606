/*
 * Fills one reward row. A one-rank range shows a single number (3 to 3 gives "3", while 3 to 5
 * gives "3-5"), and each preset node shows the reward at its own index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>One row of the activity's rewards: the rank range and the items it gives.</summary>
public class UIActivityRewardItem : MonoBehaviour
{
    public UILabel labRank;
    public List<UIActivityRewardItemNode> nodes = new List<UIActivityRewardItemNode>();

    public void BindData(ActivityRewardItem data)
    {
        labRank.text = data.fromRank == data.toRank ? data.fromRank.ToString() : data.fromRank + "-" + data.toRank;
        List<Item> items = data.getRewardItems();
        for (int i = 0; i < nodes.Count; i++)
        {
            // Nodes past the last reward are hidden, and rewards past the last node are not shown.
            bool shown = i < items.Count;
            nodes[i].rlContent.SetActive(shown);
            if (!shown) continue;
            nodes[i].spLogo.spriteName = items[i].spriteName;
            nodes[i].labCount.text = "x" + items[i].Count;
        }
    }
}
