/*
 * Shows a set of reward items in a scroll view. The static Show call opens the panel 500 above the
 * current top panel through UIManager, stores the rewards and entry source on the instance that
 * Awake assigned, then builds one animated cell per reward. OnClose either hides the panel, or,
 * when entered from the result panel, loads the menu scene first and finishes the hiding in
 * OnMenuLoaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardItemsShowPanel : MonoBehaviour
{
    public const string Name = "RewardItemShowPanel";
    public UIScrollView scrollView;
    public GameObject rewardItem;
    public List<Item> rewards = new List<Item>();

    public static RewardItemsShowPanel instance;

    /// <summary>
    /// Chosen by Show and read only by OnClose to pick the closing path.
    /// </summary>
    EnterRewardShowFrom from = EnterRewardShowFrom.normal;

    void Awake()
    {
        instance = this;
    }

    public static void Show(List<Item> _rewards, EnterRewardShowFrom _from = EnterRewardShowFrom.normal)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.rewards = _rewards;
        instance.from = _from;
        instance.RefreshPage();
    }

    public void RefreshPage()
    {
        for(int i = 0; i < rewards.Count;i++)
        {
            // A fresh cell is added under the scroll view for every reward on each call.
            GameObject go = NGUITools.AddChild(scrollView.gameObject, rewardItem);
            go.GetComponent<UIShowRewardItem>().Init(rewards[i]);
            if (rewards.Count <= 3)
            {
                // Up to three rewards sit in one centred row 200 apart: with 3, x is -200, 0 and
                // 200; with 2, x is -100 and 100.
                go.transform.localPosition = new Vector3((i - (rewards.Count-1)/2f)*200, 0, 0);
            }
            else
            {
                // More than three rewards fill a 3-wide grid from the top left. For example, i = 4
                // gives x = 1*200-200 = 0 and y = 1*(-200)+100 = -100.
                go.transform.localPosition = new Vector3(((i%3)*200)-200, ((i/3)*(-200))+100, 0);
            }

            var scale = go.GetComponent<TweenScale>();
            // Adds 0.25 s per index to the prefab's own delay, so the cells pop in one after
            // another.
            scale.delay += 0.25f*i;
            scale.ResetToBeginning();
	        scale.PlayForward();
            go.GetComponent<UIDragScrollView>().scrollView = scrollView;
        }
    }

    public void OnClose()
    {
        if (from == EnterRewardShowFrom.resultPanel)
        {
            UIManager.instance.HidePanel(Name,false);
            LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
        }
        else
        {
            UIManager.instance.HidePanel(Name, true);
        }
    }

    void OnMenuLoaded()
    {
        UIManager.instance.HidePanel(Name, true);
        Debug.Log("GameOverUI : OnMenuLoaded");
        UIManager.instance.HidePanel("GameOverPanel", false);
        GameObject.Find("Start").SendMessage("ShowRolesUIFromGame");
        LTUIInterface.instance.ShowPushXPanel();
    }
}
