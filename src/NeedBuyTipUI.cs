/*
 * Asks the player to confirm a purchase and reports the choice through a callback. Show builds the
 * message from an item name and its pay config's annotate text, while ShowSpecial uses the text it
 * is given. Both store the pay config, callback and second-price flag on the Awake-set instance
 * before refreshing. The confirm button sets Is_Buy and closes, and OnClose invokes the callback
 * with Is_Buy before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeedBuyTipUI : IptvPanel
{
    public static NeedBuyTipUI instance;
    public Text textTip;
    public PayPriceHelper m_PayPrice;
    /// <summary>
    /// Filled by string.Format with the item name at index 0 and the pay config's annotate text at
    /// index 1.
    /// </summary>
    private string m_TipString = "尚未购买{0:%s},是否花费{1:%s}立即购买？";
    private int m_ItemId;
    private Item m_Item;
    private bool Is_Buy = false;
    private CallBack_Void_B m_CallBack;
    private int m_PayconfigID;
    private bool Is_ShowSecondPrice = true;
    private string m_DescText;
    public Image imgCloseBtn;
    private void Awake()
    {
        instance = this;
    }

    public static void Show(int _itemId, int _payId, CallBack_Void_B _callBack, bool _isShowSecondPrice = true)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/NeedBuyTipUI");

        instance.m_ItemId = _itemId;
        instance.m_PayconfigID = _payId;
        instance.m_CallBack = _callBack;
        instance.Is_ShowSecondPrice = _isShowSecondPrice;


        instance.Refresh();
    }

    public static void ShowSpecial(string _text, int _payId, CallBack_Void_B _callBack, bool _isShowSecondPrice = true)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/NeedBuyTipUI");

        instance.m_DescText = _text;
        instance.m_PayconfigID = _payId;
        instance.m_CallBack = _callBack;
        instance.Is_ShowSecondPrice = _isShowSecondPrice;


        instance.RefreshSpecial();
    }

    private void RefreshSpecial()
    {
        // Both refresh paths clear Is_Buy, so closing without confirming reports false.
        Is_Buy = false;
        textTip.text = m_DescText;

        // A pay config id of zero or less hides the price instead of looking it up.
        if (m_PayconfigID > 0)
        {
            m_PayPrice.SetPrice(m_PayconfigID, Is_ShowSecondPrice);
        }
        else
        {
            m_PayPrice.HideAll();
        }
    }


    public void Refresh()
    {

        Is_Buy = false;
        m_Item = ItemManager.instance.GetItem(m_ItemId);
        textTip.text = string.Format(m_TipString, m_Item.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(m_PayconfigID)));
        m_PayPrice.SetPrice(m_PayconfigID, Is_ShowSecondPrice);
    }


    public void OnClose()
    {

        if (m_CallBack != null)
        {

            m_CallBack(Is_Buy);
        }

        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/NeedBuyTipUI", true);
    }

    public void OnClickConfirmBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "购买角色提示框界面", "购买按钮");
        Is_Buy = true;
        OnClose();
    }

    private void OnEnable()
    {
        CheckCloseImage();
    }

    private void CheckCloseImage()
    {
        // Runs from OnEnable, so the close button sprite is chosen from the SDK's isOperators
        // result each time the panel opens.
        if (AldeniaManager.instance.aldeniaSDK.isOperators())
        {
            ImageUtil.SetSprite(imgCloseBtn, "UI_moban_guanbi2");
        }
        else
        {
            ImageUtil.SetSprite(imgCloseBtn, "UI_moban_guanbi");
        }
    }
}
