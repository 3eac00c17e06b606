/*
 * Shows a timed chest-gift offer. Show opens the panel, and initPage plays the opening tween and
 * sound, lays out the reward items, chooses the free Get button or the paid Buy button from
 * PriceId, and starts a countdown from ShowTime. When the countdown passes zero, Close plays the
 * closing tween, while ClosePanel hides the panel and runs the caller's callback. OnGetClick
 * grants every reward and advances EndlessManager.LevelChestGiftIndex. OnBuyClick sends gift ids
 * 5–7 to a VIP upgrade purchase and other ids to PayTools, whose successful result leads to
 * OnGetClick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("LTUI/Dialog/UISpeedUpGiftPanel")]
public class UISpeedUpGiftPanel : MonoBehaviour {

    const string Name = "UISpeedUpGiftPanel";

    static UISpeedUpGiftPanel instance;

    /// <summary>
    /// The countdown shows every value from ShowTime down to 0. With 3 it displays 3, 2, 1, 0, so
    /// it takes about four seconds.
    /// </summary>
    [UniName("显示时间(秒)")]
    public int ShowTime = 3;

    public UILabel NumLbl;
    public TweenScale TsCurveNum;
    public PriceItem Price;
    public GameObject TpObj;
    public GameObject BtnBuy;
    public GameObject BtnGet;
    public GameObject RewardPrefab;
    public UIGrid Grid;
    /// <summary>
    /// Seconds before the close button appears on a paid offer when neither SDK check in initPage
    /// passes.
    /// </summary>
    [UniName("关闭按钮出现延迟")]
    public float DelayTime = 2f;
    public GameObject CloseBtn;
    public UISprite TitleIcon;
    public Transform GiftsMore;
    public GameObject[] GiftPos;

    public UILabel BtnName;

    /// <summary>
    /// The first TweenPosition on TpObj is the opening move and the second is the closing move, so
    /// TpObj needs at least two.
    /// </summary>
    TweenPosition[] TpCurves;
    int tempCount;
    /// <summary>
    /// Taken from the config's PriceId. The value 0 marks a free gift.
    /// </summary>
    int priceId = 0;
    List<Item> tempRewards;
    CallBack_Void closeCallback;

    LevelChestGiftConfig giftCfg;

    void Awake()
    {
        instance = this;
    }

    public static void Show(LevelChestGiftConfig config, CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage(config, callback);
    }
	
    void initPage(LevelChestGiftConfig config, CallBack_Void callback)
    {
        giftCfg = config;
        this.playGiftSound();
        
        TpCurves = TpObj.GetComponents<TweenPosition>();
        TpCurves[0].ResetToBeginning();
        TpCurves[0].PlayForward();

        tempRewards = config.GetRewards();
        priceId = config.PriceId;
        closeCallback = callback;
        TitleIcon.spriteName = config.TitleIconName;
        TitleIcon.SetMaxScale(475);
        createGifts();
        // PriceId 0 shows Get with no price and no close button. Any other id shows Buy with its
        // price.
        bool isGet = priceId == 0 ? true : false;
        BtnGet.SetActive(isGet);
        BtnBuy.SetActive(!isGet);
        Price.Refresh(priceId);
        Price.gameObject.SetActive(!isGet);
        tempCount = ShowTime;
        StartCoroutine("timeCount");
        if (priceId == 0)
        {
            CloseBtn.SetActive(false);
        }
        else
        {
            // When either SDK check returns true, the close button shows at once. Otherwise
            // showClose reveals it after DelayTime.
            if (AldeniaManager.instance.aldeniaSDK.isOperators() || AldeniaManager.instance.aldeniaSDK.is4399())
            {
                CloseBtn.SetActive(true);
            }
            else
            {
                CloseBtn.SetActive(false);
                StartCoroutine("showClose");
            }
            
            PayPrice onePrice = PayTools.GetPrice(priceId);
            // When the validation UI is on, a PayName price puts its amount in the label. Other
            // pay types and the non-validation case get fixed labels.
            if (EndlessManager.instance.IsShowValidateUI())
            {
                if (onePrice.payType == PayType.PayName)
                {
                    BtnName.text = onePrice.payNum + "元购买";
                }
                else
                {
                    BtnName.text = "购买";
                }
            }
            else
            {
                BtnName.text = "获得";
            }
        }
    }

    /// <summary>
    /// Creates the Gifts.
    /// </summary>
    void createGifts()
    {
        // More than five rewards use fixed GiftPos slots instead of Grid. Exactly six start at
        // GiftPos[1] with an offset of -140, and seven or more start at GiftPos[0] with an offset
        // of -100. GiftPos needs enough slots for this.
        bool isMore = tempRewards.Count > 5;
        if (isMore)
        {
            GiftsMore.localPosition = tempRewards.Count == 6 ? new Vector3(-140,-43,0) : new Vector3(-100,-43,0);
        }
        for (int i = 0; i < tempRewards.Count; i++)
        {
            GameObject obj;
            if (isMore)
            {
                if (tempRewards.Count == 6)
                {
                    obj = NGUITools.AddChild(GiftPos[i + 1], RewardPrefab);
                }
                else
                {
                    obj = NGUITools.AddChild(GiftPos[i], RewardPrefab);
                }
            }
            else
            {
                obj = NGUITools.AddChild(Grid.gameObject, RewardPrefab);
            }
            ChestGiftItem giftItem = obj.GetComponent<ChestGiftItem>();
            giftItem.Show(tempRewards[i]);
            obj.transform.ResetTransform();
        }
        if (!isMore)
        {
            Grid.Reposition();
        }
    }

    IEnumerator timeCount()
    {
        // Counts tempCount down to 0 inclusive, replaying the number tween each second, then calls
        // Close.
        while (tempCount >= 0)
        {
            NumLbl.text = "" + tempCount;
            TsCurveNum.ResetToBeginning();
            TsCurveNum.PlayForward();
            yield return new WaitForSeconds(1);
            tempCount--;
        }
        Close();
    }

    IEnumerator showClose()
    {
        yield return new WaitForSeconds(DelayTime);
        CloseBtn.SetActive(true);
    }
    

    public void OnGetClick()
    {
        
        for (int i = 0; i < tempRewards.Count; i++)
        {
            // Every reward in the config list is added, with its own itemId and Count.
            ItemManager.instance.AddItem(tempRewards[i].itemId, tempRewards[i].Count);
        }

        // A purchase through buyResult reaches this point as well, so paid and free gifts both
        // advance the index.
        EndlessManager.instance.LevelChestGiftIndex += 1;

        ClosePanel();
    }

    public void OnBuyClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "运行界面", "购买加速带倒计时礼包", "");


        // Gift ids 5, 6 and 7 are sold as a VIP level-up instead of through PayTools.BuyItem.
        if (giftCfg.GiftID == 5 || giftCfg.GiftID == 6 || giftCfg.GiftID == 7)
        {
            buyVIPGift();
            return;
        }
        PayTools.BuyItem(1522, priceId, 1, PayPos.LevelChestGiftItem, buyResult);
    }

    void buyResult(bool success)
    {
        if (success)
        {
            OnGetClick();
        }
    }

    void buyVIPGift()
    {
        // The intent for the next VIP level is recorded only when VipManager reports one.
        if (VipManager.instance.hasNextLevel())
        {
            LogSender.SaveIntentPayInfo(PayReason.vip_level, 803, VipManager.instance.getVipLevel() + 1, -1, PayPos.LevelChestGiftItem);
        }
        PayConfigItem cfg = PayConfigManager.getPayConfig(giftCfg.PriceId);

        // The purchase starts only when the configured price in money is positive. Otherwise the
        // click does nothing.
        if (cfg.priceInMoney > 0)
        {
            PaymentManager.instance.StartBuyItem(-1, 803, VipManager.instance.getVipLevel() + 1, onBuyVIPResult);
        }

    }

    /// <summary>
    /// On success the VIP level rises and the panel closes, without granting tempRewards or
    /// advancing LevelChestGiftIndex.
    /// </summary>
    void onBuyVIPResult(bool result,int cid,int num)
    {
        if (result)
        {
            VipManager.instance.levelUp();

            ClosePanel();
        }
    }

    /// <summary>
    /// Only plays the closing tween. Hiding and the callback happen in ClosePanel.
    /// </summary>
    public void Close()
    {
        TpCurves[1].ResetToBeginning();
        TpCurves[1].PlayForward();
    }

    /// <summary>
    /// Hides first, then runs the callback passed to Show, if one was given.
    /// </summary>
    public void ClosePanel()
    {
        UIManager.instance.HidePanel(Name, true);

        if(closeCallback != null)
        {
            closeCallback();
        }
    }

    /// <summary>
    /// Free and normal gifts pass VIP level 0. The three VIP gifts pass the current level. Ids
    /// outside the listed cases play no sound.
    /// </summary>
    void playGiftSound()
    {
        switch ((ChestGiftIDs)giftCfg.GiftID)
        {
            case ChestGiftIDs.奥特曼家族:
                MusicManager.instance.PlayUltraManGif();
                break;
            case ChestGiftIDs.宠物大礼包:
                MusicManager.instance.PlayPetGif();
                break;
            case ChestGiftIDs.武器大礼包:
                MusicManager.instance.PlayWeaponGif();
                break;
            case ChestGiftIDs.免费礼包:
            case ChestGiftIDs.普通礼包:
                MusicManager.instance.PlayVIPsound(0);
                break;
            case ChestGiftIDs.黄金VIP:
            case ChestGiftIDs.白金VIP:
            case ChestGiftIDs.钻石VIP:
                MusicManager.instance.PlayVIPsound(VipManager.instance.getVipLevel());
                break;
        }
    }

}
