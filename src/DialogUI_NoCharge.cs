/*
 * Shows a shortage dialog for one item and offers a reward video, or a shop, as a way to get more
 * of it. Show stores the item id and callback in statics before opening the panel. OnEnable then
 * fills the text from that item and picks the iOS or the normal button set. Is_LookVideo is
 * cleared on each enable and set by the video button. OnClose hands it to the callback and, on
 * non-iOS, may also open the lottery.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogUI_NoCharge : MonoBehaviour
{

    public Text textDescribe;

    private bool Is_LookVideo = false;

    public GameObject[] IOSButton;
    public GameObject[] NormalButton;

    public static ItemID m_BuyItemId = ItemID.金币;

    private static CallBack_Void_B m_CallBack = null;

    public static void Show(ItemID _buyItemId, CallBack_Void_B _CallBack = null)
    {
        // Assigned before ShowPanel so that OnEnable, which reads m_BuyItemId, sees the new id if
        // showing the panel enables this object.
        m_BuyItemId = _buyItemId;
        m_CallBack = _CallBack;
        UIManager.instance.ShowPanel("currentUI/DialogUI_NoCharge", UIManager.instance.GetTopPanelZ() + 1000);
    }

    private void RefreshPage()
    {
        if (DataController.IsIos)
        {
            ShowButton(true);
        }
        else
        {
            ShowButton(false);
        }
    }

    /// <summary>
    /// True shows every IOSButton object and hides every NormalButton object; false does the
    /// reverse.
    /// </summary>
    private void ShowButton(bool _show)
    {
        foreach (GameObject obj in IOSButton)
        {
            obj.SetActive(_show);
        }
        foreach (GameObject obj in NormalButton)
        {
            obj.SetActive(!_show);
        }
    }

    private void OnEnable()
    {
        Is_LookVideo = false;
        Item item = ItemManager.instance.GetItem(m_BuyItemId);
        textDescribe.text = "哎呀，" + item.name + "不够咧...";
        RefreshPage();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/DialogUI_NoCharge", true);
        if (m_CallBack != null)
        {
            m_CallBack(Is_LookVideo);
        }


        if (DataController.IsIos)
        {

        }
        else
        {
            if (!Is_LookVideo)
            {
                // Random.Range with int bounds returns 0 to 99, so the values 0 to 29 pass, a 30
                // in 100 chance. The lottery also needs internet, the SDK's lottery switch, no
                // open ShopUI_NoCharge and the egg-lottery flag.
                int _rate = UnityEngine.Random.Range(0, 100);
                if (_rate < 30)
                {
                    if (PaymentManager.instance.paymentSdk.isHaveInternet)
                    {
                        if (AldeniaManager.instance.aldeniaSDK.IsShowLottery())
                        {
                            if (!ShopUI_NoCharge.isActivie)
                            {
                                if (DataController.instance.Show_Egg_Lottery_Red_Card == true)
                                {
                                    LotteryUI.Show();
                                }
                            }
                        }
                    }
                }
            }
        }


    }

    public void OnClickFreeVideoBtn()
    {
        // Set before the video plays, so OnClose reports true even when the video result was
        // false.
        Is_LookVideo = true;

        // In the editor the reward is granted directly and the dialog stays open: 金币 gets 10 and
        // 骨头 gets 2000, the same amounts passed as the third argument on devices.
        if (Application.isEditor)
        {
            if (m_BuyItemId == ItemID.金币)
            {
                ItemManager.instance.AddItem((int)ItemID.金币, 10);
            }
            else if (m_BuyItemId == ItemID.骨头)
            {
                ItemManager.instance.AddItem((int)ItemID.骨头, 2000);
            }
        }
        else
        {
            if (m_BuyItemId == ItemID.金币)
            {
                int _type = -12;
                int _placeid = 1;
                int _rewardres = 10;
                CallBack_Void_B _onResult = new CallBack_Void_B((bool _result) =>
                {
                    if (_result)
                    {
                        OnClose();
                    }
                });
                IosFreeVideoManager.PlayVideo(_type, _placeid, _rewardres, _onResult);
            }
            else if (m_BuyItemId == ItemID.骨头)
            {
                int _type = -12;
                int _placeid = 2;
                int _rewardres = 2000;
                // Unlike the 金币 case, this callback closes the dialog whatever the result.
                CallBack_Void_B _onResult = new CallBack_Void_B((bool _result) =>
                {
                    OnClose();
                });

                IosFreeVideoManager.PlayVideo(_type, _placeid, _rewardres, _onResult);
            }
            else
            {
                UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
            }
        }
    }


    public void OnClickShopBtn()
    {
        ShopUI.Show(null, true);
    }

}
