/*
 * Shop panel with two views toggled by a switch button: a paged grid of entries built from a
 * config list, and a prop view where four props are bought by spending items and their owned
 * counts are shown. Awake loads the config into m_ShopAttrList after platform, account and ad
 * checks filter it. Show opens the panel and calls Refresh, which rebuilds every entry object,
 * lays the entries out by page and picks the starting view. Android pages hold 3 columns by 2 rows
 * and iOS pages hold 4 entries in one row, and the page buttons slide the item parent one page
 * width along x.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShopUI : IptvPanel {

    public static ShopUI instance;
    public Text textTitle;
    public GameObject objPropContent;
    public GameObject objDiamondContent;
    public RectTransform transItemFather;
    public RectTransform IOSTransItemFather;
    public GameObject objShopItemPrefab;
    public Vector2 m_StartPos;


    public Text textStartFlyCount;
    public Text textShieldCount;
    public Text textMagnetCount;
    public Text textDoubleCoinCount;

    public Text textSwitchBtn;

    public PayPriceHelper m_GiftPropPrice;

    /// <summary>
    /// Android grid shape is 3 columns by 2 rows, which matches 6 items per page; iOS uses 4 per
    /// page instead.
    /// </summary>
    private const int m_ColumnNum = 3;
    private const int m_LineNum = 2;
    private const int m_PageItemNum = 6;
    private const int m_IOSPageItemNum = 4;
    /// <summary>
    /// True while the diamond view is shown; the switch button reads it to choose the other view.
    /// </summary>
    private bool cur_IsShop = true;
 
    private List<DiamondShopAttr> m_ShopAttrList = new List<DiamondShopAttr>();
    public List<ShopItemUI> m_ShopItemObjList = new List<ShopItemUI>();

    /// <summary>
    /// Reward amounts passed to the free-video calls behind the coin and diamond buttons.
    /// </summary>
    public int m_GetCoin = 2000;
    public int m_GetDiamond = 10;


    private int cur_PageIndex = 0;
    private int m_PageAllCount = 0;
    public float m_WidthAdd = 0f;
    public float m_HeightAdd = 0f;
    public float m_MoveAnimTime = 0.5f;

    private float m_EndItemFatherPos;

    /// <summary>
    /// Stored by Show and invoked by OnClose.
    /// </summary>
    private CallBack_Void m_CallBack;

    /// <summary>
    /// The config name differs on iOS; OnLoadConfig compares a finished load against it to decide
    /// whether that load was this shop's config.
    /// </summary>
    public static string SHOPXMLNAME
    {
        get
        {
            if (DataController.IsIos)
            {
                return "ShopConfig-vios";
            }
            else
            {
                return "ShopConfig";
            }
        }
    }

    /// <summary>
    /// Set true by Show and false by OnClose.
    /// </summary>
    public static bool isActivie = false;

    public string CurShowImageName = "";
    public string DontShowImageName = "";


    public GameObject iosFreeCoin;
    public GameObject iosFreeDiamond;
    public GameObject objSwitchBtn;


    [HowinInspectorLabel("安卓切换按钮位置")]
    public Vector3 m_SwitchBtnPosNormal = Vector3.zero;
    [HowinInspectorLabel("iOS切换按钮位置")]
    public Vector3 m_SwitchBtnPosIos = new Vector3(-170, 0, 0);

    public GameObject objFreeVideoBtn;
    void Awake()
    {
        instance = this;
        LoadConfig();
    }

    /// <summary>
    /// On iOS with the no-charge flag set, the separate no-charge shop opens instead and none of
    /// this panel's state changes. Otherwise the panel opens 500 above the current top panel's z so
    /// it draws over that panel, and is then refreshed.
    /// </summary>
    public static void Show(CallBack_Void _callBack, bool _isShowDiamondUI = true)
    {
        if (DataController.IsIos && DataController.instance.Is_NoCharge)
        {
            ShopUI_NoCharge.Show(_callBack, _isShowDiamondUI);
        }
        else
        {
            GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/ShopUI", UIManager.instance.GetTopPanelZ() + 500);
            instance.Refresh(_isShowDiamondUI);
            instance.m_CallBack = _callBack;
            isActivie = true;
            instance.CheckIosHandle();
        }

    }

    /// <summary>
    /// Rebuilds the grid on each open: old entry objects in m_ShopItemObjList are destroyed, one
    /// entry is created per config row, and the view is set to diamond or prop.
    /// </summary>
    private  void Refresh(bool _isShowDiamondUI)
    {
        int _configLength = m_ShopAttrList.Count;

        if (m_ShopItemObjList != null && m_ShopItemObjList.Count > 0)
        {
            int _itemObjLength = m_ShopItemObjList.Count;
            for (int i = 0; i < _itemObjLength; i++)
            {
                Destroy(m_ShopItemObjList[i].gameObject);
            }
        }
        m_ShopItemObjList.Clear();

        int _pageIndex = 0;
        int _itemIndexInEachPage = 0;
        if (DataController.IsIos)
        {
            // The page count rounds up: 7 entries give ceil(7/6) = 2 pages on Android and
            // ceil(7/4) = 2 on iOS.
            m_PageAllCount = Mathf.CeilToInt((float)_configLength / (float)m_IOSPageItemNum);
        }
        else
        {
             m_PageAllCount = Mathf.CeilToInt((float)_configLength / (float)m_PageItemNum);
        }

        


        // The Android parent's width covers the pages after the first: 2 pages with column width w
        // give 1 * w * 3.
        transItemFather.sizeDelta = new Vector2((m_PageAllCount - 1) * m_WidthAdd * m_ColumnNum, m_LineNum * m_HeightAdd);

        // Page and slot use the same per-page count as the page count: 6, or 4 on iOS.
        int _itemsPerPage = DataController.IsIos ? m_IOSPageItemNum : m_PageItemNum;
        for (int i = 0; i < _configLength; i++)
        {
            // For i = 7 on Android this gives page 7/6 = 1 and slot 7%6 = 1.
            _pageIndex = i / _itemsPerPage;
            _itemIndexInEachPage = i % _itemsPerPage;
            GameObject _obj = Instantiate(objShopItemPrefab);
            if (DataController.IsIos)
            {
                _obj.transform.parent = IOSTransItemFather;
                // iOS places entries in a single row spaced m_WidthAdd + 40 apart; slot plus page
                // times 4 equals i, so page 1, slot 2 is x step 6.
                _obj.transform.localPosition = new Vector3(m_StartPos.x + 20 + (m_WidthAdd+40) * (_itemIndexInEachPage + _pageIndex * m_IOSPageItemNum), -550, 0);
            }
            else
            {
                _obj.transform.parent = transItemFather;
                // On Android the column is slot % 3 plus 3 per page and the row is slot / 3: slot
                // 4 on page 1 sits in column 1 + 3 = 4, one height below the start.
                _obj.transform.localPosition = new Vector3(m_StartPos.x + m_WidthAdd * (_itemIndexInEachPage % m_ColumnNum + _pageIndex * m_ColumnNum),
                m_StartPos.y - m_HeightAdd * Mathf.FloorToInt(_itemIndexInEachPage / m_ColumnNum), 0);
            }
            
            _obj.transform.localEulerAngles = Vector3.zero;
            _obj.transform.localScale = Vector3.one;
            ShopItemUI _itemUI = _obj.GetComponent<ShopItemUI>();

            _itemUI.RefreshItem(m_ShopAttrList[i]);
            if (_itemUI.IsMonthGift() && !_itemUI.IsCanShowMonthGift())
            {

            }
            else
            {
                m_ShopItemObjList.Add(_itemUI);
            }
            

        }

        // The prop gift price comes from the gift found by item id 309, which is the same gift
        // OnClickBuyPropGift pays for.
        GiftAttr _giftAtt = GiftManager.instance.GetGiftAttrBuyItemID(309);
        m_GiftPropPrice.SetPrice(_giftAtt.unlockPayID, false);

        // Choosing the view also sets cur_IsShop, the title and the switch label; the prop counts
        // below are refreshed whichever view is chosen.
        if (_isShowDiamondUI)
            OnClickDiamondBtn();
        else
            OnClickPropBtn();

        RefershPropCount(PropType.DoubleCoin);
        RefershPropCount(PropType.StartFlyer);
        RefershPropCount(PropType.Shield);
        RefershPropCount(PropType.Magnet);

        if (GameHelper.IsIptv)
        {
            FindAllButtons();
    }
    }

    /// <summary>
    /// OnLoadConfig is passed to the loader as a callback and reloads the list when a load named
    /// SHOPXMLNAME reports back. Before storing, the first entry with item id 315 is removed unless
    /// the account checks pass and the platform is not iOS, and the first entry with a negative
    /// charge id is removed when the ad check for -4 returns false.
    /// </summary>
    private void LoadConfig()
    {
        m_ShopAttrList.Clear();
        List<DiamondShopAttr> _data_list = new List<DiamondShopAttr>();
        FileUtil.loadConfig<List<DiamondShopAttr>>(SHOPXMLNAME, ref _data_list, OnLoadConfig, false);

        if (_data_list != null && _data_list.Count > 0)
        {
            if(PaymentManager.instance.paymentSdk.IsCMUser() && !AldeniaManager.instance.aldeniaSDK.IsCX()  && !AldeniaManager.instance.aldeniaSDK.IsCU() && !DataController.IsIos)
            {

            }
            else
            {
                int _sizeTwo = _data_list.Count;
                for (int i = 0; i < _sizeTwo; i++)
                {
                    if (_data_list[i].itemId == 315)
                    {
                        _data_list.RemoveAt(i);
                        break;
                    }
                }
            }

            if(!GMGSDKAssist.isAdsOpen(-4))
            {
                int _size = _data_list.Count;
                for (int i = 0; i < _size; i++)
                {
                    if (_data_list[i].chargeId <0)
                    {
                        _data_list.RemoveAt(i);
                        break;
                    }
                }
            }

            m_ShopAttrList.AddRange(_data_list);
        }
        else
        {
            // A missing or empty config leaves m_ShopAttrList empty, so Refresh builds no entries
            // and 0 pages.
            Debug.LogError("wrong");
        }
    }

    private void OnLoadConfig(string _name)
    {
        // Loads of other files are ignored; only this shop's config name triggers a reload.
        if (_name.CompareTo(SHOPXMLNAME) == 0)
        {
            LoadConfig();
        }
    }

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/ShopUI", true);
        isActivie = false;
        if (m_CallBack != null)
            m_CallBack();
    }

    public void OnClickSwitchBtn()
    {
        MusicManager.instance.PlayButtonClick();
        if (cur_IsShop)
        {
            OnClickPropBtn();
        }
        else
        {
            OnClickDiamondBtn();
        }
    }

    public void OnClickCoinVedio()
    {
        // The coin and diamond free videos share the -4 type and differ only in the second
        // argument and the reward amount.
        IosFreeVideoManager.PlayVideo((IosVideoType)(-4), 2, m_GetCoin, null);
    }

    public void OnClickDiamondVedio()
    {
        IosFreeVideoManager.PlayVideo((IosVideoType)(-4), 1, m_GetDiamond, null);
    }

    private void OnClickPropBtn()
    {
        cur_IsShop = false;
        textTitle.text = "道具商店";
        textSwitchBtn.text = "钻石商店";
        objPropContent.SetActive(true);
        objDiamondContent.SetActive(false);

        RefershPropCount(PropType.DoubleCoin);
        RefershPropCount(PropType.StartFlyer);
        RefershPropCount(PropType.Shield);
        RefershPropCount(PropType.Magnet);
    }

    private void OnClickDiamondBtn()
    {
        cur_IsShop = true;
        textTitle.text = "钻石商店";
        textSwitchBtn.text = "道具商店";
        objPropContent.SetActive(false);
        objDiamondContent.SetActive(true);
    }

    /// <summary>
    /// Stops at the last page; otherwise it slides the active parent to minus one page width times
    /// the page index. On Android a page is 3 columns wide, so with m_WidthAdd 200, page 2 moves to
    /// x = -200 * 3 * 2 = -1200.
    /// </summary>
    public void OnClickNextPageBtn()
    {
        MusicManager.instance.PlayButtonClick();
        if (cur_PageIndex >= m_PageAllCount - 1)
        {
            return;
        }
        cur_PageIndex++;
        if (DataController.IsIos)
        {
            // An iOS page is 4 entries of m_WidthAdd + 40, the same spacing Refresh uses to place
            // them.
            m_EndItemFatherPos = -(m_WidthAdd+40) * m_IOSPageItemNum * cur_PageIndex;
            IOSTransItemFather.DOLocalMoveX(m_EndItemFatherPos, m_MoveAnimTime, false);
        }
        else
        {
            m_EndItemFatherPos = -m_WidthAdd * m_ColumnNum * cur_PageIndex;
            transItemFather.DOLocalMoveX(m_EndItemFatherPos, m_MoveAnimTime, false);
        }
        
    }

    /// <summary>
    /// Works like the next-page button but goes back one page, and does nothing on page 0.
    /// </summary>
    public void OnClickPrePageBtn()
    {
        MusicManager.instance.PlayButtonClick();
        if (cur_PageIndex == 0)
        {
            return;
        }
        cur_PageIndex--;
        if (DataController.IsIos)
        {
            m_EndItemFatherPos = -(m_WidthAdd + 40) * m_IOSPageItemNum * cur_PageIndex;
            IOSTransItemFather.DOLocalMoveX(m_EndItemFatherPos, m_MoveAnimTime, false);
        }
        else
        {
            m_EndItemFatherPos = -m_WidthAdd * m_ColumnNum * cur_PageIndex;
            transItemFather.DOLocalMoveX(m_EndItemFatherPos, m_MoveAnimTime, false);
        }
    }

    /// <summary>
    /// Pays for gift 309 through the shared pay flow; the callback refreshes all four prop counts.
    /// </summary>
    public void OnClickBuyPropGift()
    {
        MusicManager.instance.PlayButtonClick();
        GiftAttr _giftAtt = GiftManager.instance.GetGiftAttrBuyItemID(309);
        GameHelper.dealPay(_giftAtt, DealReason.Shop, PayPosCustom.gift_prop_shop, () =>
        {
            RefershPropCount(PropType.DoubleCoin);
            RefershPropCount(PropType.StartFlyer);
            RefershPropCount(PropType.Shield);
            RefershPropCount(PropType.Magnet);
        }, -1);
    }



    /// <summary>
    /// Each prop purchase logs the intent first, then spends a fixed amount of one item and grants
    /// one prop: here 2000 of item 2 for one of item 8. If UseItem returns false, the view switches
    /// to the diamond shop instead.
    /// </summary>
    public void OnClickBuyStartFly()
    {
        MusicManager.instance.PlayButtonClick();
        LogSender.SaveIntentPayInfo(PayReason.ProcessShop, 8, 1, -1, PayPos.pay_item_shop, "");
        if (ItemManager.instance.UseItem(2, 2000))
        {
            ItemManager.instance.AddItem(8, 1);
            RefershPropCount(PropType.StartFlyer);
        }
        else
        {
            OnClickDiamondBtn();
        }
    }

    public void OnClickBuyShield()
    {
        MusicManager.instance.PlayButtonClick();
        LogSender.SaveIntentPayInfo(PayReason.ProcessShop, 3, 1, -1, PayPos.pay_item_shop, "");
        // The shield costs 5 of item 1, the magnet 10 and double coin 30, and each falls back to
        // the diamond view when the spend fails.
        if (ItemManager.instance.UseItem(1, 5))
        {
            ItemManager.instance.AddItem(3, 1);
            RefershPropCount(PropType.Shield);
        }
        else
        {
            OnClickDiamondBtn();
        }

    }

    public void OnClickBuyMagnet()
    {
        MusicManager.instance.PlayButtonClick();
        LogSender.SaveIntentPayInfo(PayReason.ProcessShop, 20, 1, -1, PayPos.pay_item_shop, "");
        if (ItemManager.instance.UseItem(1, 10))
        {
            ItemManager.instance.AddItem(20, 1);
            RefershPropCount(PropType.Magnet);
        }
        else
        {
            OnClickDiamondBtn();
        }

    }

    public void OnClickBuyDoubleGold()
    {
        MusicManager.instance.PlayButtonClick();
        LogSender.SaveIntentPayInfo(PayReason.ProcessShop, 4, 1, -1, PayPos.pay_item_shop, "");
        if (ItemManager.instance.UseItem(1, 30))
        {
            ItemManager.instance.AddItem(4, 1);
            RefershPropCount(PropType.DoubleCoin);
        }
        else
        {
            OnClickDiamondBtn();
        }

    }


    /// <summary>
    /// Maps each prop type to its item id (start flyer 8, shield 3, magnet 20, double coin 4) and
    /// shows the owned count; any other type changes nothing.
    /// </summary>
    private void RefershPropCount(PropType _type)
    {
        Item _item;
        switch (_type)
        {
            case PropType.StartFlyer:
                _item = ItemManager.instance.GetItem(8);
                textStartFlyCount.text = "已有:" + _item.Count;
                break;

            case PropType.Shield:
                _item = ItemManager.instance.GetItem(3);
                textShieldCount.text = "已有:" + _item.Count;
                break;

            case PropType.Magnet:
                _item = ItemManager.instance.GetItem(20);
                textMagnetCount.text = "已有:" + _item.Count;
                break;

            case PropType.DoubleCoin:
                _item = ItemManager.instance.GetItem(4);
                textDoubleCoinCount.text = "已有:" + _item.Count;
                break;

        }
    }


        /// <summary>
        /// Both branches hide the free-video button and put the switch button at the same position;
        /// only the iOS branch shows the free coin and diamond buttons.
        /// </summary>
        private void CheckIosHandle()
        {
        if(DataController.IsIos)
        {
            objFreeVideoBtn.SetActive(false);

            iosFreeCoin.SetActive(true);
            iosFreeDiamond.SetActive(true);
            objSwitchBtn.transform.localPosition = m_SwitchBtnPosNormal;
            
        }
        else
        {
            objFreeVideoBtn.SetActive(false);

            iosFreeCoin.SetActive(false);
            iosFreeDiamond.SetActive(false);

            objSwitchBtn.transform.localPosition = m_SwitchBtnPosNormal;
        }
        }
    

    /// <summary>
    /// Logs the tap, then plays a free video of type -4 with second argument 1 and a fixed amount
    /// of 10 rather than m_GetDiamond.
    /// </summary>
    public void OnClickPlayVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "商店界面", "iOS视频按钮", "");
        IosFreeVideoManager.PlayVideo((IosVideoType)(-4), 1, 10, null);
    }
}
