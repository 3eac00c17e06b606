/*
 * Shows a diamond-priced offer when the player runs short of one of two planting items, and can
 * send the player on to the role screen instead. Show stores the missing item ID in a static field
 * and calls Refresh on the single instance that Awake registers. Refresh turns that ID into a gift
 * and its pay ID, and OnClickBuy later reads both. The player then pays either through
 * PaymentManager, with the result coming back to PayWateringCallBack, or through
 * GameHelper.dealPay.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlantingBuyUI : MonoBehaviour
{
    #region 单例
    public static PlantingBuyUI instance;
    #endregion
    #region 静态字段
    /// <summary>
    /// Static so that Show can set it before Refresh reads it, and it keeps its value between panel
    /// openings.
    /// </summary>
    private static int m_BuyItemID = 0;
    #endregion
    #region UI字段
    public Text txtDescription;
    #endregion

    private GiftAttr m_payGift;
    /// <summary>
    /// Stays -1 until Refresh matches one of the two item IDs; it is never reset afterwards.
    /// </summary>
    public static int mPayId = -1;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示购买页面
    /// </summary>
    /// <param name="_itemId">不足的物品ID</param>
    public static void Show(int _itemId)
    {
        UIManager.instance.ShowPanel("currentUI/PlantingBuyUI", UIManager.instance.GetTopPanelZ() + 100);
        // The ID must be stored before Refresh, which branches on it.
        m_BuyItemID = _itemId;
        instance.Refresh();
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    private void Refresh()
    {
        if(m_BuyItemID == (int)ItemID.huafei)
        {
            // Each supported item is tied to a fixed gift ID, and the displayed price comes from
            // that gift's unlock pay configuration.
            m_payGift = GiftManager.instance.GetGiftAttrBuyItemID(326);
            mPayId = m_payGift.unlockPayID;
            txtDescription.text = "化肥不足，是否花费" + PayConfigManager.getPayConfig(mPayId).priceInDiamond + "钻石购买化肥礼包！";
        }
        else if(m_BuyItemID == (int)ItemID.shuihu)
        {
            m_payGift = GiftManager.instance.GetGiftAttrBuyItemID(325);
            mPayId = m_payGift.unlockPayID;
            txtDescription.text = "水壶不足，是否花费" + PayConfigManager.getPayConfig(mPayId).priceInDiamond + "钻石购买水壶礼包！";
        }
        else
        {
            // For any other item, m_payGift keeps whatever gift was set before (null on first
            // use), so OnClickBuy may act on an earlier gift or log an error.
            Debug.LogError("类型错误");
        }
        
    }

    /// <summary>
    /// 点击前往角色界面
    /// </summary>
    public void OnClickGoCollection()
    {
        UIManager.instance.HidePanel("currentUI/PlantingBuyUI", true);
        UIManager.instance.HidePanel("currentUI/PlantingTreePanel", false);

        MusicManager.instance.PlayButtonClick();
        // Before switching screens, it resets the competition flag and challenge type, and falls
        // back to role 100 if the player owns none of the current role.
        AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "无尽模式按钮", "");
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/MainUI", false);

        CompetitionUI.Is_JoinCompetition = false;

        ChallengeManager.instance.m_ChallengeType = ChallengeType.无;

        if (ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Count < 1)
        {
            RoleManager.instance.cur_RoleId = 100;
        }

        if (MainUI.instance != null)
        {
            MainUI.instance.RefreshModel();
        }
        else
        {
            // Without a MainUI instance, the role screen is not opened.
            return;
        }

        RoleUI.Show(-1);
    }

    /// <summary>
    /// 点击购买按钮
    /// </summary>
    public void OnClickBuy()
    {
        if (m_payGift != null)
        {
            // With fewer diamonds than the price, the purchase is sent to PaymentManager, which
            // reports back through PayWateringCallBack; otherwise dealPay handles the gift and
            // closes this panel when it is done.
            if (ItemManager.instance.GetItem(ItemID.diamond).Count < PayConfigManager.getPayConfig(mPayId).priceInDiamond)
            {
                PaymentManager.instance.StartBuyItem(-1, 1, PayConfigManager.getPayConfig(mPayId).priceInDiamond, PayWateringCallBack);
            }
            else
            {
                GameHelper.dealPay(m_payGift, DealReason.BuyItem, (PayPosCustom)19, delegate
                {
                    OnClose();
                });
            }
        }
        else
        {
            Debug.LogError("没有礼包");
        }
    }

    /// <summary>
    /// 礼包购买回调
    /// </summary>
    /// <param name="_result"></param>
    /// <param name="_param1"></param>
    /// <param name="_param2"></param>
    private void PayWateringCallBack(bool _result, int _param1, int _param2)
    {
        if (_result)
        {
            // Success is reported only if the diamond deduction also succeeds; a failed payment or
            // failed deduction leaves the panel open with no message.
            if (ItemManager.instance.UseItem(ItemID.diamond, PayConfigManager.getPayConfig(mPayId).priceInDiamond))
            {
                UIManager.instance.showAlertTip("购买成功！");

                m_payGift.dealSuccess(DealReason.BuyItem, -1);

                UIManager.instance.HidePanel("currentUI/PlantingBuyUI");
            }
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/PlantingBuyUI");
    }
}
