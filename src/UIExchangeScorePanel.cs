/*
 * Presents a fixed set of exchange slots and the current shake score. Awake builds one
 * ExchangeItem under each ItemPos entry once. Every Show then rebinds those slots, in order, to
 * the gift list from ShakeGiftManage and redraws the score. Each slot gets a callback that redraws
 * the score label, so it stays current after an exchange.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIExchangeScorePanel : MonoBehaviour
{
    private const string Name = "UIExchangeScorePanel";
    private static UIExchangeScorePanel instance;

    public GameObject ExchangeItemPrefab;
    public Transform[] ItemPos;
    public UILabel ScoreLab;

    private List<ExchangeItem> rewardsItem;
    private List<ShakeGiftConfig> giftConfigs;
    private CallBack_Void closeCallback;
    // Use this for initialization
    void Awake()
    {
        instance = this;
        rewardsItem = new List<ExchangeItem>();
        for (int i = 0; i < ItemPos.Length; i++)
        {
            GameObject temp = Instantiate(ExchangeItemPrefab) as GameObject;
            temp.transform.parent = ItemPos[i];
            temp.transform.ResetTransform();
            ExchangeItem tips = temp.GetComponent<ExchangeItem>();
            rewardsItem.Add(tips);
        }
    }

    /// <summary>
    /// Stores the close callback for this showing, replacing any earlier one, before filling the
    /// page.
    /// </summary>
    public static void Show(CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.closeCallback = callback;
        instance.initPage();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
        if (closeCallback != null)
        {
            closeCallback();
        }
    }

    void initPage()
    {
        giftConfigs = ShakeGiftManage.instance.GetExchangeGifts();
        for (int i = 0; i < rewardsItem.Count; i++)
        {
            ExchangeItem reward = rewardsItem[i];
            // Slot i takes gift i, so the gift list needs at least as many entries as there are
            // slots.
            ShakeGiftConfig gift = giftConfigs[i];
            //完成同时更新分数
            reward.Show(gift, () => ScoreLab.text = ShakeGiftManage.instance.ShakeScore + "");
        }
        ScoreLab.text = ShakeGiftManage.instance.ShakeScore + "";
    }
}
