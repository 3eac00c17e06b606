/*
 * Offers two purchases from a panel shown at depth 0. The first buys through pay config
 * m_PayConfigID_Ticket and adds one of item 1048 on success. The second is a gift looked up by
 * m_PayConfigID_Role, whose success refreshes the World Cup screen and hides this panel.
 */
using UnityEngine;
public class GiftWorldCupRoleUI : IptvPanel
{
    public static GiftWorldCupRoleUI instance;

    public int m_PayConfigID_Ticket = 103;
    public int m_PayConfigID_Role = 324;



    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/GiftWorldCupRoleUI", 0);
    }
    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GiftWorldCupRoleUI");
    }
    public void OnClickBuyTicketBtn()
    {
        MusicManager.instance.PlayButtonClick();

        // Count 1 and the two -1 arguments follow the same dealPay overload that the
        // lottery-ticket window uses.
        GameHelper.dealPay(m_PayConfigID_Ticket, 1, -1, -1, PayReason.USER_EVENT, PayPosCustom.WORLD_CUP_CUSTOM, () =>
        {
            UIManager.instance.showAlertTip("恭喜获得：入场劵x1");
            ItemManager.instance.AddItem(1048, 1);
        });


    }
    public void OnClickBuyRoleGiftBtn()
    {
        GiftAttr giftAttr = GiftManager.instance.GetGiftAttrBuyItemID(m_PayConfigID_Role);
        MusicManager.instance.PlayButtonClick();

        GameHelper.dealPay(giftAttr, DealReason.UI, PayPosCustom.WORLD_CUP_ROLE_GIFT, () =>
        {
            WorldCupUI.instance.Refresh();
            GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GiftWorldCupRoleUI");

        });


    }


}
