/*
 * Offers a gift video after the player declines a revive. A successful video revives through
 * ResurrectionUI, grants items and hides this panel; closing ends the run through
 * ResurrectionUI.ClosePanelLogic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResurrenctionGiftPanel : MonoBehaviour
{
    public static ResurrenctionGiftPanel instance;
    public GameObject iosVideoBtn;
    public GameObject GMGVideoBtn;
    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // The video button is chosen by platform each time the panel is enabled.
        if (DataController.IsIos)
        {
            iosVideoBtn.SetActive(true);
            GMGVideoBtn.SetActive(false);
        }
        else
        {
            GMGVideoBtn.SetActive(true);
            iosVideoBtn.SetActive(false);
        }
    }
    public static void Show()
    {
        UIManager.instance.ShowPanel("currentUI/ResurrectionGiftPanel", 1000);
    }

    public void OnFreeVideoClick()
    {
    }

    public void OnclickGMGVideobtn()
    {
        GMGSDKAssist.AndroidPlayVideo(AdID.暂未开发青少年大礼包, 0, 0, FreeVideoResult);
    }

    private void GetItem()
    {
        ItemManager.instance.AddItem(20, 2);
        ItemManager.instance.AddItem(3, 2);
        ItemManager.instance.AddItem(8, 2);
        Item item1 = ItemManager.instance.GetItem(20);
        Item item2 = ItemManager.instance.GetItem(3);
        Item item3 = ItemManager.instance.GetItem(8);
        DataController.isAlreadyRelive = true;
        UIManager.instance.showAlertTip("复活成功，恭喜获得:" + item1.name + "x2," + item2.name + "x2," + item3.name + "x2");
    }

    private void FreeVideoResult(bool _result)
    {
        if (_result)
        {
            // Raising the count first limits later offers in ResurrectionUI.OnClose. The player
            // then revives and gets two each of items 20, 3 and 8; a failed video changes nothing.
            CommonDefine.CurrentResurrectionGiftCount++;
            ResurrectionUI.instance.FreeVideoResult();
            GetItem();
            UIManager.instance.HidePanel("currentUI/ResurrectionGiftPanel", true);
        }
    }
    public void OnCloseClick()
    {
        // Declining ends the run through ClosePanelLogic before this panel hides.
        ResurrectionUI.instance.ClosePanelLogic(); 
        UIManager.instance.HidePanel("currentUI/ResurrectionGiftPanel", true);
    }
}
