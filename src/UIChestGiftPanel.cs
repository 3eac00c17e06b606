/*
 * Offers a chest gift. init shows the config's rewards in a grid and labels the button by price.
 * The button either gives the rewards at once (PriceId 0) or first goes through PayTools.BuyItem.
 * Giving adds each reward to the bag, shows a tip and closes the panel, and closing always runs
 * the close callback, so that callback runs whether or not anything was given.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A chest gift offered for sale: its rewards and price (its pay config; 0 = free). Bought or
/// taken, the rewards go into the bag and the callback runs.
/// </summary>
public class UIChestGiftPanel : MonoBehaviour
{
    public const string Name = "UIChestGiftPanel";
    static UIChestGiftPanel instance;

    public UISprite TitleIcon;
    public UIGrid Grid;
    public ChestGiftItem RewardPrefab;
    public UILabel BtnName;

    LevelChestGiftConfig giftCfg;
    PayPos payPos;
    CallBack_Void closeCallback;
    List<Item> rewards;

    void Awake()
    {
        instance = this;
        RewardPrefab.gameObject.SetActive(false);
    }

    public static void Show(LevelChestGiftConfig config, PayPos payPos, CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.init(config, payPos, callback);
    }

    void init(LevelChestGiftConfig config, PayPos pos, CallBack_Void callback)
    {
        giftCfg = config;
        payPos = pos;
        closeCallback = callback;
        rewards = config.GetRewards();
        TitleIcon.spriteName = config.TitleIconName;
        // Rows from an earlier Show are cleared before the new ones are added.
        UI_TransformExtension.DeleteAllChild(Grid.transform);
        foreach (Item reward in rewards)
        {
            GameObject obj = NGUITools.AddChild(Grid.gameObject, RewardPrefab.gameObject);
            obj.SetActive(true);
            obj.GetComponent<ChestGiftItem>().Show(reward);
        }
        Grid.Reposition();
        // PriceId 0 marks a free gift; OnBuyClick uses the same test.
        BtnName.text = config.PriceId == 0 ? "领取" : "购买";
    }

    public void OnBuyClick()
    {
        if (giftCfg.PriceId == 0)
        {
            GiveRewards();
            return;
        }
        // A failed purchase (success false) gives nothing and leaves the panel open.
        PayTools.BuyItem(1522, giftCfg.PriceId, 1, payPos, (success) =>
        {
            if (success) GiveRewards();
        });
    }

    void GiveRewards()
    {
        string tip = "获得";
        foreach (Item reward in rewards)
        {
            ItemManager.instance.AddItem(reward.itemId, reward.Count);
            tip += " " + reward.name + "×" + reward.Count;
        }
        UIManager.instance.showAlertTip(tip);
        // Closing here also runs the close callback.
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
        if (closeCallback != null) closeCallback();
    }
}
