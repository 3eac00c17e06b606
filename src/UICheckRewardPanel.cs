/*
 * Displays the score lottery's current rewards on a fixed layout and marks those already obtained.
 * Awake creates one reward view per configured position and builds a shuffled copy of the
 * manager's latest rewards. InitPage reshuffles only when the manager reports a change, then pairs
 * each view with the reward at the same index.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICheckRewardPanel : MonoBehaviour {

	const string Name = "UICheckRewardPanel";
	
	static UICheckRewardPanel instance;

    public Vector3[] Positions;
    public GameObject RewardPrefab;
	public Transform RewardContainer;


	void Awake() {
		instance = this;

        for (int i = 0; i < Positions.Length; i++)
        {
            GameObject obj = Instantiate(RewardPrefab) as GameObject;

			obj.transform.parent=RewardContainer;
			obj.transform.localPosition=Positions[i];
			obj.transform.localRotation=Quaternion.identity;
			obj.transform.localScale=Vector3.one;

            ScoreRewardItem item = obj.GetComponent<ScoreRewardItem>();
            rewardItems.Add(item);
        }

        rearrangeRewards();
	}

	public static void Show(int depth = 0)
	{
		UIManager.instance.ShowPanel(Name, depth);
		instance.InitPage();
	}

	public static void Hide()
	{
		UIManager.instance.HidePanel(Name, false);
	}
	
	private int[] hasGotNumInfo;

	/// <summary>
	/// Each view is paired with rewards[i], so there must be at least as many rewards as positions
	/// or the indexing throws.
	/// </summary>
	private void InitPage()
	{
		if(ScoreLotteryManager.instance.rewardChanged)
		{
			rearrangeRewards();
			// Clearing the flag means later showings keep the current order until the manager
			// reports another change.
			ScoreLotteryManager.instance.rewardChanged = false;
		}

        hasGotNumInfo = ScoreLotteryManager.instance.GetHasGotInfo(false);
        bool hasGot = false;

        for (int i = 0; i < rewardItems.Count; i++)
        {
            // Without got-info every reward is shown as not obtained; otherwise a reward counts as
            // obtained when its OrderNum appears anywhere in the array.
            if (hasGotNumInfo != null && hasGotNumInfo.Length > 0)
            {
                hasGot = false;
                for (int j = 0; j < hasGotNumInfo.Length; j++)
                {
                    if (rewards[i].OrderNum == hasGotNumInfo[j])
                    {
                        hasGot = true;
                        break;
                    }
                }

                rewardItems[i].Show(rewards[i], true, hasGot, null);
            }
            else
            {
                rewardItems[i].Show(rewards[i], true, false, null);
            }
        }
	}

    List<ScoreRewardItem> rewardItems = new List<ScoreRewardItem>();
	
	List<ScoreLotteryConfig> rewards = new List<ScoreLotteryConfig>();
	private void rearrangeRewards()
	{
		rewards.Clear();
		//初始化奖品列表
		List<ScoreLotteryConfig> lotConfigList = ScoreLotteryManager.instance.GetLatestRewards(false);
		for(int i=0;i<lotConfigList.Count;i++)
		{
			rewards.Add(lotConfigList[i]);
		}

		//对奖品列表进行乱序
		for(int i = 0; i < rewards.Count; i++)
		{
			// Swaps each slot with a slot chosen from the whole list; Random.Range's int upper
			// bound is exclusive, so target stays a valid index.
			int target = Random.Range(0, rewards.Count);
			if(target != i)
			{
				ScoreLotteryConfig temp = rewards[i];
				rewards[i] = rewards[target];
				rewards[target] = temp;
			}
		}
	}


	public void OnClose()
	{
		Hide();
	}
}
