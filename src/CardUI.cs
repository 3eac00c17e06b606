/*
 * Runs a card-flip reward panel: the player flips one card and receives its reward, and the
 * remaining cards are dealt random items and flipped open without granting them. Shared lists
 * track which card indices were rewarded and which card ids were shown, so later random draws
 * exclude shown ids. animationCount blocks clicks while flips are pending, addCount closes the
 * panel at ten granted rewards, and Is_CanBack keeps OnClose from closing before a reward or a
 * full reveal. Once every eligible card is open, a payment or a watched video grants the rest.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 翻牌界面
/// </summary>
public class CardUI : IptvPanel
{
    /// <summary>
    /// Set in Awake and read by the static Show; the most recently awakened panel is the one
    /// addressed.
    /// </summary>
    public static CardUI instance;

    #region Component

    /// <summary>
    /// 卡片组件类表
    /// </summary>
    public List<CardItemUI> m_CardsList;

    /// <summary>
    /// 购买所有按钮
    /// </summary>
    public GameObject objCollectAllBtn;

    public Text textDiamond;

    #endregion

    #region 当前状态
    /// <summary>
    /// 当前界面卡片组
    /// </summary>
    private CardType m_CardType;


    /// <summary>
    /// When false, VIP cards stay closed during the reveal unless Is_ShowVipAtEnd is set, and
    /// collect-all skips them.
    /// </summary>
    public bool Is_HasVip;

    /// <summary>
    /// 当前购买VIP等级
    /// </summary>
    public int m_VipLevel;

    private bool Is_CanBack = true;

    public float m_TimeToDelay = 0.5f;

    /// <summary>
    /// 是否显示vip卡牌随机出
    /// </summary>
    public bool Is_ShowVipAtEnd = false;

    /// <summary>
    /// 购买所有消耗
    /// </summary>
    public int m_CollectionAllCost = 50;

    /// <summary>
    /// 购买所有支付点
    /// </summary>
    public int m_CollectionAllPayId = 101;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject objCloseBtn;


    #endregion

    #region 回调函数

    CallBack_Void_B mCallback;
    Item vipRewardItem;

    #endregion

    #region 全局

    public GameObject objIosFreeVideoBtn;
    public GameObject GMGVideoBtn;

    #endregion

    #region UI面板动作

    /// <summary>
    /// 测试执行
    /// </summary>
    [ContextMenu("测试")]
    public void Test()
    {
        RefreshPage();
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 官方显示接口
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="depth"></param>
    public static void Show(CallBack_Void_B callback, int depth = -1)
    {
        // CardManager is initialised before the panel is shown; instance comes only from Awake, so
        // ShowPage is called after the panel is shown.
        CardManager.Initilize();
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/CardUI");
        instance.ShowPage(callback);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="callback"></param>
    void ShowPage(CallBack_Void_B callback)
    {
        this.mCallback = callback;
        RefreshPage();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    void RefreshPage()
    {
        objCloseBtn.SetActive(false);
        // Every per-round counter and list is cleared so a reopened panel starts fresh; Is_CanBack
        // false keeps OnClose from closing until a reward is granted or all cards are open.
        addCount = 0;
        animationCount = 0;
        getItems.Clear();
        showItems.Clear();
        hasGetVipReward = false;
        Is_CanBack = false;
        if(textDiamond!=null)
        {
            textDiamond.text = ("x"+ m_CollectionAllCost);
        }
        m_CardType = CardType.V1;
        int length = m_CardsList.Count;
        for (int i = 0; i < length; i++)
        {
            CardItemUI card = m_CardsList[i];
            // m_Index is the card's position in m_CardsList and is the value getItems records.
            card.m_Index = i;
            if (this.m_CardType == CardType.V2)
            {
                card.isVipItem = false;
            }
            card.Reset();
        }
        objCollectAllBtn.SetActive(false);
        objIosFreeVideoBtn.SetActive(false);
    }

    void TryShowVip()
    {
    }
    #endregion

    #region 按钮监听
    /// <summary>
    /// 翻牌事件
    /// </summary>
    /// <param name="card"></param>
    public void OnClickItem(CardItemUI card)
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "翻牌界面", "购买全部按钮", card.isVipItem ? "VIP" : "普通");

        // While any flip is still pending the click is ignored; ShowCard raises the counter and
        // lowers it as flips report true.
        if (animationCount > 0)
        {
            return;
        }
        //随机开牌
        CardItem cardItem = CardManager.GetRandomCard();
        card.Bind(cardItem);
        if (!showItems.Contains(cardItem.id))
        {
            showItems.Add(cardItem.id);
        }
        //如果翻的是vip牌,vip牌不随机出别的
        if (!card.isVipItem)
        {
            //点击的是随机牌
            List<CardItem> randomCards = CardManager.GetRandomCard(m_CardsList.Count - showItems.Count, showItems);
            int length = m_CardsList.Count;
            int index = 0;
            for (int i = 0; i < length; i++)
            {
                CardItemUI cardItemUi = m_CardsList[i];
                if (cardItemUi == card || cardItemUi.Is_ShowContent)
                {
                    continue;
                }
                CardItem cdItem = randomCards[index++];
                cardItemUi.Bind(cdItem);
            }
        }
        ShowCard(card, true);
        objCloseBtn.SetActive(true);
    }

    /// <summary>
    /// 显示卡片
    /// </summary>
    /// <param name="card"></param>
    void ShowCard(CardItemUI card,bool giveReward)
    {
        animationCount++;
        // The clicked card flips with no delay; a false report only reveals its content, and the
        // bookkeeping below plus the counter decrement wait for a true report.
        card.Show((result) =>
        {
            if (!result)
            {
                card.ShowContent(giveReward);
                return;
            }
            if (!showItems.Contains(card.m_CardItem.id))
            {
                showItems.Add(card.m_CardItem.id);
            }
            // Only the clicked card grants a reward here; granting it also opens the close path,
            // and ten granted rewards close the panel at once.
            if (giveReward)
            {
                card.GiveReward();
                addCount++;
                if(!getItems.Contains(card.m_Index))
                {
                    getItems.Add(card.m_Index);
                }
                if (card.isVipItem)
                {
                    hasGetVipReward = true;
                }
                Is_CanBack = true;
                if (addCount >= 10)
                {
                    OnClose();
                }
            }
            if (card.isVipItem)
            {
                //vip牌只点击自己打开
            }
            else
            {
                //点击的是随机牌,vip牌区域不打开
                int length = m_CardsList.Count;
                for (int i = 0; i < length; i++)
                {
                    //vip牌只点击自己打开
                    CardItemUI cardItemUi = m_CardsList[i];
                    if (cardItemUi == card || cardItemUi.Is_ShowContent)
                    {
                        continue;
                    }
                    // VIP cards stay closed unless the player has VIP or Is_ShowVipAtEnd is set.
                    if (cardItemUi.isVipItem && !Is_HasVip && !Is_ShowVipAtEnd)
                        continue;
                    animationCount++;
                    cardItemUi.Show((result2) =>
                    {
                        if (!result2)
                        {
                            // A VIP player who has not yet had the VIP reward gets the VIP card
                            // redrawn and granted; its old id leaves showItems so it no longer
                            // counts as shown. Every other card is revealed without a reward.
                            if(cardItemUi.isVipItem && Is_HasVip && !hasGetVipReward)
                            {
                                showItems.Remove(cardItemUi.m_CardItem.id);
                                CardItem cardItem = CardManager.GetRandomCard();
                                cardItemUi.Bind(cardItem);
                                cardItemUi.GiveReward();
                                addCount++;
                                if (!getItems.Contains(cardItemUi.m_Index))
                                {
                                    getItems.Add(cardItemUi.m_Index);
                                }
                                hasGetVipReward = true;
                                cardItemUi.ShowContent(true);
                                if (addCount >= 10)
                                {
                                    OnClose();
                                }
                            }
                            else
                            {
                                cardItemUi.ShowContent(false);
                            }
                            if (!showItems.Contains(cardItemUi.m_CardItem.id))
                            {
                                showItems.Add(cardItemUi.m_CardItem.id);
                            }
                            // The round is full when every card is open, ignoring VIP cards that
                            // stay closed in V1 without VIP or show-at-end.
                            bool Is_full = true;
                            int cardCount = this.m_CardsList.Count;
                            for (int k = 0; k < cardCount; k++)
                            {
                                if (!this.m_CardsList[k].Is_ShowContent)
                                {
                                    if (this.m_CardType == CardType.V1 &&
                                        (this.m_CardsList[k].isVipItem && !this.Is_HasVip) &&
                                        !this.Is_ShowVipAtEnd)
                                    {
                                    }
                                    else
                                    {
                                        Is_full = false;
                                        break;
                                    }
                                }
                            }
                            if (Is_full)
                            {
                                // iOS offers the free-video collect-all; elsewhere the GMG video
                                // button replaces the paid collect-all button when that ad
                                // position is open.
                                if (DataController.IsIos)
                                {
                                    objIosFreeVideoBtn.SetActive(true);
                                }
                                else
                                {
                                    if (GMGSDKAssist.isAdsOpen((int)IptvPlatform.PkgAdsPosCommonEnum.卡牌界面底部))
                                    {
                                        GMGVideoBtn.SetActive(true);
                                    }
                                    else
                                    {
                                        GMGVideoBtn.SetActive(false);
                                        objCollectAllBtn.SetActive(true);
                                    }
                                }
                                Is_CanBack = true;
                            }
                            // Once every card index has been rewarded, nothing is left to collect,
                            // so all collect-all buttons are hidden again.
                            if(getItems.Count == m_CardsList.Count)
                            {
                                if (DataController.IsIos)
                                {
                                    objIosFreeVideoBtn.SetActive(false);
                                }
                                else
                                {
                                    GMGVideoBtn.SetActive(false);
                                    objCollectAllBtn.SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            animationCount--;
                        }
                    }, m_TimeToDelay);
                }
            }
            // Releases the clicked card's count; the delayed flips started above keep the counter
            // raised until each reports true.
            animationCount--;
        }, 0);
    }

    /// <summary>
    /// 购买全部卡片
    /// </summary>
    public void CollectionAll()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "翻牌界面", "购买全部按钮", "");
        // Pays through m_CollectionAllPayId for one unit; on success OnBuyCollectionAllSuccess
        // grants the remaining cards.
        GameHelper.dealPay(m_CollectionAllPayId, 1, -1, -1, PayReason.Card, PayPosCustom.Card, OnBuyCollectionAllSuccess);
    }


    public void OnBuyCollectionAllSuccess()
    {
        int length = m_CardsList.Count;
        string strItems = "";
        List<Item> items = new List<Item>();
        for (int i = 0; i < length; i++)
        {
            CardItemUI card = m_CardsList[i];
            // Grants every card whose index is not in getItems, skipping VIP cards when the player
            // lacks VIP, and builds an itemId_Count summary.
            if (!getItems.Contains(card.m_Index))
            {
                if (card.isVipItem && !Is_HasVip)
                    continue;
                Item item = card.m_BindItem;
                card.GiveReward(false);
                card.ShowContent();
                addCount++;
                items.Add(item);
                strItems += item.itemId+"_"+item.Count + ",";
            }
        }

        if (!string.IsNullOrEmpty(strItems))
        {
            // Drops the trailing comma. Example: items 3 x5 and 7 x1 build 3_5,7_1, which becomes
            // 3_5,7_1 for the tip; when nothing was granted, no tip is shown.
            if (strItems[strItems.Length - 1] == ',')
            {
                strItems = strItems.Substring(0, strItems.Length - 1);
            }
            UIManager.instance.ShowAlertPicTip(strItems);
        }

        objCollectAllBtn.SetActive(false);
        objIosFreeVideoBtn.SetActive(false);
        GMGVideoBtn.SetActive(false);
    }

    void OnBuyResult(bool reuslt, int param1, int param2)
    {
        if (reuslt)
        {
            CollectionAll();
        }
    }
        

    /// <summary>
    ///关闭界面
    /// </summary>
    public void OnClose()
    {
        // Closing is refused until Is_CanBack is set; cards are reset before the panel hides, and
        // the caller's callback receives true.
        if (!Is_CanBack)
        {
            return;
        }
        int length = m_CardsList.Count;
        for (int i = 0; i < length; i++)
        {
            CardItemUI card = m_CardsList[i];
            card.Reset();
        }
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/CardUI", true);
        if (mCallback != null)
        {
            mCallback(true);
        }
    }
    #endregion



    /// <summary>
    /// Indices of cards whose reward was granted; compared with the card count to decide when
    /// nothing is left to collect.
    /// </summary>
    private List<int> getItems = new List<int>();
    /// <summary>
    /// Ids of cards shown this round; passed to CardManager so random draws exclude them.
    /// </summary>
    private List<int> showItems = new List<int>();
    private bool hasGetVipReward = false;
    /// <summary>
    /// Flips still waiting for their true report; OnClickItem ignores clicks while it is above
    /// zero.
    /// </summary>
    private int animationCount = 0;
    /// <summary>
    /// Rewards granted this round; ten or more closes the panel from the flip callbacks.
    /// </summary>
    private int addCount = 0;


    public void OnClickPlayVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "翻牌界面", "iOS视频按钮", "");
        // A completed iOS video grants the same remaining cards as the paid collect-all.
        IosFreeVideoManager.PlayVideo((int)IptvPlatform.PkgAdsPosCommonEnum.卡牌界面底部, _result => {
            if (_result) {
                OnBuyCollectionAllSuccess();
            }
        });
    }

    public void OnclickGMGVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "翻牌界面", "GMG视频按钮", "");
        // A successful Android GMG video at the card-panel position grants the remaining cards.
        GMGSDKAssist.AndroidPlayVideo((int)IptvPlatform.PkgAdsPosCommonEnum.卡牌界面底部, _result => {
            if (_result)
            {
                OnBuyCollectionAllSuccess();
            }
        });
    }
}
