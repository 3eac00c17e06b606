/*
 * Describes one online-reward entry whose reward strings are parsed into item groups, from which
 * one group is drawn at random.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class OnlineRewardData
{
	public int index;
	public int time;
	public string rewards;
	public string doubleRewards;
	public int payDoubleID;
	public int priceID;
	[System.NonSerialized]
	private List<List<Item>>onlineRewards;
	[System.NonSerialized]
	private List<List<Item>>onlineDoubleRewards;
	public OnlineRewardData ()
	{
	}
	/// <summary>
	/// Must run before either getter, because the parsed lists are not serialized and stay null
	/// until then.
	/// </summary>
	public void anaylseData ()
	{
		onlineRewards = explainString (rewards);
		onlineDoubleRewards = explainString (doubleRewards);
	}
	public List<Item> getRewards ()
	{
		// Integer Random.Range excludes its upper bound, so any group from 0 to Count-1 can be
		// chosen.
		return onlineRewards [Random.Range (0, onlineRewards.Count)];
	}
	public List<Item> getDoubleRewards ()
	{
		return onlineDoubleRewards [Random.Range (0, onlineDoubleRewards.Count)];
	}
	/**
	 * 解析
	 * 分别按照#,_ 三级解析
	*/
	private List<List<Item>> explainString (string rewards)
	{
		List<List<Item>> list = new List<List<Item>> ();
		// For example "1_5,2_3#4_1" yields two groups: item 1 ×5 with item 2 ×3, then item 4 ×1.
		foreach (string str1 in rewards.Split('#')) {
            List<Item> oneGroupReward = new List<Item>();
			foreach (string str2 in str1.Split(',')) {
				int id =int.Parse(str2.Split('_')[0]) ;
				int num=int.Parse(str2.Split('_')[1]);
                oneGroupReward.Add(ItemManager.instance.CloneItem(id, num));
			}
            list.Add(oneGroupReward);
		}
		return list;
	}
}
