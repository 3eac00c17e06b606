/*
 * Lists star rewards. Show opens the panel through UIManager, and initPage stores the callback,
 * rebuilds one StarRewardItem per reward under Container and replays the scale tween. OnBtnOkClick
 * hides the panel and then invokes the stored callback.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("LTUI/Dialog/UIStarRewardsPanel")]
public class UIStarRewardsPanel : MonoBehaviour {


    const string Name = "UIStarRewardsPanel";
    static UIStarRewardsPanel instance;	

    public GameObject Container;
    public GameObject RewardPrefab;
    public UIGrid Grid;
    public TweenScale TsCurve;

    CallBack_Void closeCallback;

    List<Item> tempRewards = new List<Item>();

    void Awake()
    {
        instance = this;
    }
	
    /// <summary>
    /// Show the specified rewards, callback and depth.
    /// </summary>
    /// <param name="rewards">Rewards.</param>
    /// <param name="callback">Callback.</param>
    /// <param name="depth">Depth.</param>
    public static void Show(List<Item> rewards, CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage(rewards,callback);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    void initPage(List<Item> rewards,CallBack_Void callback)
    {
        closeCallback = callback;
        tempRewards.Clear();
        // The caller's list is kept by reference, so later changes to it show in tempRewards.
        tempRewards = rewards;
        createRewards();

        TsCurve.ResetToBeginning();
        TsCurve.PlayForward();
    }

    /// <summary>
    /// Creates the rewards.
    /// </summary>
    void createRewards()
    {
        // Old items are removed first, so repeated Show calls do not pile up entries.
        Container.transform.DeleteAllChild();
        for(int i = 0 ; i < tempRewards.Count ; i++)
        {
            GameObject obj = NGUITools.AddChild(Container, RewardPrefab);
            StarRewardItem starItem = obj.GetComponent<StarRewardItem>();
            starItem.Show(tempRewards[i]);
        }
        Grid.Reposition();
    }

    public void OnBtnOkClick()
    {
        Hide();

        // The callback runs after the hide and is skipped when Show received none.
        if(closeCallback != null)
        {
            closeCallback();
        }
    }

}
