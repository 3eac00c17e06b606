/*
 * Shows a list of rewards on one panel and settles them when the button is pressed. Show opens the
 * panel 500 above the top one, and init stores the list, the flags and the callback, then rebuilds
 * the rows from a hidden template. The button hides the panel; only when canGet is set does it add
 * every reward to the bag, show a tip, send a page log and report true. Closing reports false,
 * again only when canGet is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A chest's rewards: a preview (closes only), or a claim that puts them in the bag and reports
/// true; closing without claiming reports false.
/// </summary>
public class UIBeastRewardPanel : MonoBehaviour
{
    public const string Name = "UIBeastRewardPanel";
    static UIBeastRewardPanel instance;

    public UILabel TitleLbl;
    public UILabel BtnLbl;
    public GameObject Container;
    public BeastRewardItem RewardPrefab;

    List<Item> rewards;
    bool canGet;
    OpenChestRewardFrom from;
    CallBack_Void_B callback;

    void Awake()
    {
        instance = this;
        // The template stays hidden; init switches on each copy it makes.
        RewardPrefab.gameObject.SetActive(false);
    }

    public static void Show(List<Item> rewards, bool canGet, string title, string btnText, BeastRewardItemBg bg, OpenChestRewardFrom from, CallBack_Void_B callback)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.init(rewards, canGet, title, btnText, bg, from, callback);
    }

    void init(List<Item> rewards, bool canGet, string title, string btnText, BeastRewardItemBg bg, OpenChestRewardFrom from, CallBack_Void_B callback)
    {
        this.rewards = rewards;
        this.canGet = canGet;
        this.from = from;
        this.callback = callback;
        TitleLbl.text = title;
        BtnLbl.text = btnText;
        // Rows from an earlier Show are removed first so that rewards don't pile up.
        UI_TransformExtension.DeleteAllChild(Container.transform);
        foreach (Item reward in rewards)
        {
            GameObject row = NGUITools.AddChild(Container, RewardPrefab.gameObject);
            row.SetActive(true);
            row.GetComponent<BeastRewardItem>().Show(reward, bg);
        }
    }

    public void OnClickBtn()
    {
        UIManager.instance.HidePanel(Name);
        // A preview (canGet false) only closes, and its callback is never called.
        if (!canGet) return;
        string tip = "获得";
        foreach (Item reward in rewards)
        {
            ItemManager.instance.AddItem(reward.itemId, reward.Count);
            tip += " " + reward.name + "×" + reward.Count;
        }
        UIManager.instance.showAlertTip(tip);
        AldeniaManager.instance.logSender.SendPageLog(false, from.ToString(), "宝箱奖励领取");
        if (callback != null) callback(true);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
        if (canGet && callback != null) callback(false);
    }
}
