/*
 * Runs a prize wheel split into 60-degree slices, along with the data for its rewards. ShowPage
 * reads the price and reward list from LotteryModuleManager and fills the UI. StartLottery charges
 * a free spin or the item price. CalcReward picks the prize and a target angle. Update then drives
 * the wheel through a state machine from reset and acceleration to a timed deceleration that stops
 * on the target. RotateEnd grants the prize and counts the play. Ring lights blink in alternation
 * the whole time, faster while spinning.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LotteryModuleReward
{
    public string rewardsInfo = "";
    public string desc = "";
    public int showPicAtlas = 0;
    public string showPicName = "";
    public float getRate = 0;
    private List<Item> _items;
    /// <summary>
    /// Parsed lazily from rewardsInfo as "itemId_count" entries separated by ';'. For example,
    /// "3_5;7_1" yields two items, each replaced by ItemManager's clone for that id and count. The
    /// setter empties the list and copies the given items into it.
    /// </summary>
    internal List<Item> Items
    {
        get
        {
            if (_items == null)
            {
                _items = new List<Item>();
                string rewards = this.rewardsInfo;
                string[] datas = rewards.Split(';');
                for (int i = 0; i < datas.Length; i++)
                {
                    string data = datas[i];
                    string[] fields = data.Split('_');
                    Item item = new Item();
                    item.itemId = int.Parse(fields[0]);
                    item.Count = int.Parse(fields[1]);
                    item = ItemManager.instance.CloneItem(item.itemId, item.Count);
                    _items.Add(item);
                }
            }
            return _items;
        }
        set
        {
            if (_items == null)
            {
                _items = new List<Item>();
            }
            else
            {
                _items.Clear();
            }
            _items.AddRange(value);
        }
    }
    /// <summary>
    /// Adds every item to the player's inventory and returns one "namexcount" line per item, or an
    /// empty string when there are no items.
    /// </summary>
    public string GiveReward()
    {
        string retStr = "";
        foreach (Item item in Items)
        {
            ItemManager.instance.AddItem(item.itemId, item.Count);
            retStr += (item.name + "x" + item.Count + "\n");
        }
        return retStr;
    }
}
[Serializable]
public class LotteryServerConfig{

    public List<LotteryModuleReward> rewards;
    public string price;
}

/// <summary>
/// 转盘模块UI
/// </summary>
public class LotteryModuleUI : MonoBehaviour
{
    public const string Name = "LotteryModuleUI";
    List<UISprite> mFlickSprites = new List<UISprite>();
    RotateState mState = RotateState.None;
    List<LotteryModuleReward> rewards = null;
    int priceItemId = -1;
    int priceCount = -1;
    float _tmpTime = 0;
    float _tmpRotateTime = 0;
    private float _tmpAngle = 0;
    /// <summary>
    /// 转盘的初始化角速度   
    /// </summary>
    private float mInitSpeed = 0f;
    /// <summary>
    /// 匀速阶段最大角速度
    /// </summary>
    private float mMaxSpeed = 6 * 360f;
    /// <summary>
    /// 加速度
    /// </summary>
    float mAccelerate = 2 * 360f;
    private float _rotateSpeed = 360;
    float mKeepSpeedTime = 0.5f;
    float adjustAccelerate = 0;

    float mTotalTime = 0;

    
    
    float fixSpeedFrom = 0;
    float fixSpeedTo = 0;
    float fixSpeedAngleTotal = 0;
    float fixSpeedAccelerate = 0;
    float fixSpeedTimeTotal = 0;
    float fixSpeedUseTime = 0;
    int flag = 0;
    internal static LotteryModuleUI instance;
    public Transform mFlickSpriteParent;
    public Transform mRotateObj;
    public UILabel labPrice;
    public UISprite spPriceLogo;
    public UILabel labCurrentyCount;
    public UISprite spCurrentyLogo;
    public UISprite spBg;
    public GameObject rlResult;
    public UILabel labRewardName;
    public UISprite spRewardLogo;

    public UILabel labCanStartTimes;
    public GameObject rlFree;
    public GameObject rlPrice;
    public List<LotteryModuleRewardItem> rewardShown;
    float rotateAngle;
    LotteryModuleReward mRewardInfo;
    Vector3 keepEler;
    public UIAtlas petAtlas;
    public UIAtlas uiAtlas;
    public UISprite spriteDemo;


    /// <summary>
    /// Returns early if the panel is already visible. Otherwise it opens the panel 2000 above the
    /// current top panel, then calls ShowPage on the static instance that Awake registers.
    /// </summary>
    public static void Show()
    {
        if (instance != null && instance.gameObject.activeSelf)
            return;
        int curZ = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(Name, curZ + 2000);
        instance.ShowPage();
    }
    /// <summary>
    /// Price strings have the form "itemId_count". The currency icon and owned count come from that
    /// item. The reward slots are filled for the shorter of rewardShown and rewards, so any extra
    /// entries are ignored.
    /// </summary>
    private void ShowPage()
    {
        rewards = LotteryModuleManager.Instance.LotteryRewards;
        string price = LotteryModuleManager.Instance.LotteryPrice;
        string[] priceInof = price.Split('_');
        priceItemId = int.Parse(priceInof[0]);
        priceCount = int.Parse(priceInof[1]);
        Item item = ItemManager.instance.GetItem(priceItemId);
        spCurrentyLogo.spriteName = item.spriteName;
        spPriceLogo.spriteName = spCurrentyLogo.spriteName;
        spCurrentyLogo.MakePixelPerfect();
        labCurrentyCount.text = "" + item.Count;
        labPrice.text = "x" + priceCount;
        // The stored flag defaults to 1, so a player who has never spun sees the free-spin button.
        if (PlayerUtils.GetInt("lotteryModules_Free", 1) == 1)
        {
            rlFree.SetActive(true);
            rlPrice.SetActive(false);
        }
        else
        {
            rlFree.SetActive(false);
            rlPrice.SetActive(true);
        }
        for (int i = 0; i < rewardShown.Count && i < rewards.Count; i++)
        {
            LotteryModuleReward rewardInfo = rewards[i];
            LotteryModuleRewardItem rewardItem = rewardShown[i];
            SetAtlas(rewardItem.spLogo, rewardInfo.showPicAtlas);
            rewardItem.spLogo.spriteName = rewardInfo.showPicName;
            // Sizing to native pixels with a free aspect ratio, then locking the aspect to height
            // and setting the height to 100, scales every icon to 100 tall while keeping its own
            // proportions.
            rewardItem.spLogo.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            rewardItem.spLogo.MakePixelPerfect();
            rewardItem.spLogo.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            rewardItem.spLogo.height = 100;
            rewardItem.labName.text = rewardInfo.desc;
        }
        HideResult();
        RefreshCanStartTimes();
    }
    /// <summary>
    /// Collects one UISprite from each child of mFlickSpriteParent for the blinking ring.
    /// </summary>
    void Awake()
    {
        instance = this;
        for (int i = 0; i < mFlickSpriteParent.childCount; i++)
        {
            mFlickSprites.Add(mFlickSpriteParent.GetChild(i).GetComponent<UISprite>());
        }
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnCurrentyChanged);
    }
    void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnCurrentyChanged);
    }
    void OnCurrentyChanged(object sender, GameEvent evt)
    {
        ItemCountChangeEvent itemChange = (ItemCountChangeEvent)evt;
        // Only changes to the price item refresh the owned-count label.
        if ((int)itemChange.itemId == priceItemId)
        {
            labCurrentyCount.text = "" + ItemManager.instance.GetItem(priceItemId).Count;
        }
    }
    void RefreshCanStartTimes()
    {
        // Shows 20 minus the number of spins played today.
        labCanStartTimes.text = "今天剩余次数:" + (20 - LotteryModuleManager.Instance.GetTodayPlayTime());
    }
    /// <summary>
    /// Checks run in order: the daily limit, then no spin in progress, then free or paid. A free
    /// spin clears the saved flag before starting. A paid spin takes the item through UseItem. When
    /// that fails and the id is positive, a purchase starts, and its success callback calls
    /// StartLottery again.
    /// </summary>
    public void StartLottery()
    {
        if (!LotteryModuleManager.Instance.CanStart())
        {
            UIManager.instance.showAlertTip("今日可用次数已用完，请明天再来~");
            return;
        }
        if (mState != RotateState.None)
        {
            UIManager.instance.showAlertTip("结果还没出来，请稍等~");
            return;
        }
        if (PlayerUtils.GetInt("lotteryModules_Free", 1) == 1)
        {
            PlayerUtils.Save("lotteryModules_Free", 0);
            DealStartLotteryLogic();
        }
        else{
            LogSender.SaveIntentPayInfo(PayReason.用道具支付, 801, 2, -1, PayPos.商店道具, "");
            string price = LotteryModuleManager.Instance.LotteryPrice;
            int useItemId = -1;
            int useCount = -1;
            // A price without '_' is read as an item id alone, and useCount stays -1.
            if (price.Contains("_"))
            {
                string[] priceInof = price.Split('_');
                useItemId = int.Parse(priceInof[0]);
                useCount = int.Parse(priceInof[1]);
            }
            else
            {
                useItemId = int.Parse(price);
            }
            if (ItemManager.instance.UseItem(useItemId, useCount))
            {
                DealStartLotteryLogic();
            }
            else
            {
                Item item = ItemManager.instance.GetItem(useItemId);
                if (useItemId > 0)
                {
                    PaymentManager.instance.StartBuyItem(-1, useItemId, useCount, OnPayResult);
                }
                else
                {
                    UIManager.instance.showAlertTip("碎片不足，快去游戏中获取吧~");
                }
            }
        }
        
    }
    private void OnPayResult(bool result, int p1, int p2)
    {
        if (result)
        {
            this.StartLottery();
        }
    }
    /// <summary>
    /// Enters the reset state with cleared timers. Lowering _tmpTime by 0.1 makes the next light
    /// blink come sooner.
    /// </summary>
    private void DealStartLotteryLogic()
    {
        CalcReward();
        _tmpRotateTime = 0;
        mTotalTime = 0;
        mState = RotateState.重置阶段;
        _tmpTime -= 0.1f;
    }
    /// <summary>
    /// rate is an integer from 0 to 99, because both bounds are int. The rates are summed in order
    /// until the roll falls below the running total. With rates 30, 30, 40 and a roll of 45, index
    /// 1 is chosen. If no total exceeds the roll, the index stays 0 and mRewardInfo keeps its
    /// previous value.
    /// </summary>
    private void CalcReward()
    {
        float rate = UnityEngine.Random.Range(0, 100);
        float tmp = 0;
        int tmpIndex = 0;
        for (int i = 0; i < rewards.Count; i++)
        {
            tmp += rewards[i].getRate;
            if (rate < tmp)
            {
                mRewardInfo = rewards[i];
                tmpIndex = i;
                break;
            }
        }
        //切割60度
        rotateAngle = UnityEngine.Random.Range(60 * tmpIndex + 15, 60 * (tmpIndex + 1) - 15);
        _rotateSpeed = mInitSpeed;
    }
    void Update()
    {
        // The lights toggle every 0.2 s while idle and every 0.1 s while spinning.
        _tmpTime -= Time.deltaTime;
        if (_tmpTime <= 0)
        {
            PlayFlickAni();
            _tmpTime = mState == RotateState.None ? 0.2f : 0.1f;
        }
        if (mState != RotateState.None)
        {
            mTotalTime += Time.deltaTime;
            // _tmpAngle only decreases, so the wheel turns toward negative z at _rotateSpeed
            // degrees per second.
            _tmpAngle -= Time.deltaTime * _rotateSpeed;
            mRotateObj.localEulerAngles = new Vector3(0, 0, _tmpAngle);
            //重置状态
            if (mState == RotateState.重置阶段)
            {
                _rotateSpeed += Time.deltaTime * mAccelerate;
                // The reset ends after 0.6 s, or once the wheel's z angle reads 10 or less. The
                // wheel then snaps to zero, so the later angle arithmetic starts from a known
                // rotation.
                if (mTotalTime >= 0.6f || Mathf.Abs(mRotateObj.localEulerAngles.z) <= 10)
                {
                    mState = RotateState.加速阶段;
                    mRotateObj.localEulerAngles = Vector3.zero;
                    _tmpAngle = 0;
                }
            }
            //加速状态
            else if (mState == RotateState.加速阶段)
            {
                _rotateSpeed += Time.deltaTime * mAccelerate;
                if (_rotateSpeed >= mMaxSpeed)
                {
                    mState = RotateState.匀速阶段;
                }
            }
            //匀速状态
            else if (mState == RotateState.匀速阶段)
            {
                _tmpRotateTime += Time.deltaTime;
                if (_tmpRotateTime >= mKeepSpeedTime)
                {
                    mState = RotateState.减速阶段;
                }
            }
            //减速状态
            else if (mState == RotateState.减速阶段)
            {
                // Each frame the speed eases 10% of the way toward rotateAngle + 360 degrees per
                // second. The exit test allows about one degree above that value, because the ease
                // only approaches it.
                _rotateSpeed = Mathf.Lerp(_rotateSpeed, rotateAngle + 360, 0.1f);
                if (_rotateSpeed <= rotateAngle + 360.5f + 0.5f)
                {
                    fixSpeedFrom = _rotateSpeed;
                    _rotateSpeed = (rotateAngle - Mathf.Abs(_tmpAngle) % 360 + 360) % 360;
                    adjustAccelerate = _rotateSpeed / 2;
                    mState = RotateState.降速阶段;
                    //加速调整阶段
                    fixSpeedTo = _rotateSpeed;
                    fixSpeedAngleTotal = 0;
                    fixSpeedUseTime = 0;
                    _rotateSpeed = fixSpeedFrom;
                    //计算一圈时长（720度）
                    //V2 = V1+at;
                    //v2*v2-v1*v1=2as;
                    fixSpeedAccelerate = (Mathf.Pow(fixSpeedTo, 2) - Mathf.Pow(fixSpeedFrom, 2)) / (360f + 360f);
                    //计算总时长
                    fixSpeedTimeTotal = (fixSpeedTo - fixSpeedFrom) / fixSpeedAccelerate;
                    _rotateSpeed = fixSpeedFrom;
                    // angleLess is the remaining travel to the target plus one extra full turn.
                    // For rotateAngle 150 and a turned angle of 200 modulo 360, it is (150 - 200 +
                    // 360) % 360 + 360 = 670.
                    float angleLess = ((rotateAngle - Mathf.Abs(_tmpAngle) % 360 + 360) % 360) + 360;
                    Debug.Log("("+rotateAngle+","+_tmpAngle+") angleLess = " + angleLess);
                    // From v² = 2as, a constant deceleration of v²/(2·angleLess) brings the wheel
                    // to rest after exactly angleLess degrees. For example, v = 511 and angleLess
                    // = 670 give about 195 deg/s².
                    adjustAccelerate = Mathf.Pow(_rotateSpeed, 2) / (angleLess * 2);
                    // This branch ends in the adjustment state with the speed back at
                    // fixSpeedFrom, so the constant deceleration above is what stops the wheel.
                    mState = RotateState.调整阶段;
                }
            }
            //降速(加速阶段)
            else if (mState == RotateState.降速阶段)
            {
                // Ramps the speed from fixSpeedFrom to fixSpeedTo over fixSpeedTimeTotal seconds,
                // then clamps it to fixSpeedTo and moves on to the adjustment state.
                fixSpeedUseTime += Time.deltaTime;
                if (fixSpeedUseTime >= fixSpeedTimeTotal)
                {
                    _rotateSpeed = fixSpeedTo;
                    mState = RotateState.调整阶段;
                }
                else
                {
                    _rotateSpeed += Time.deltaTime * fixSpeedAccelerate;
                }
            }
            //调整状态
            else if (mState == RotateState.调整阶段)
            {
                // Once the speed reaches zero, the state returns to None first, so that the spin
                // is finished before RotateEnd grants the prize.
                if (_rotateSpeed <= 0)
                {
                    mState = RotateState.None;
                    RotateEnd();

                }
                else
                {
                    _rotateSpeed -= Time.deltaTime * adjustAccelerate;
                }
            }
        }
    }
    public void HideResult()
    {
        if (rlResult != null && rlResult.activeSelf)
        {
            rlResult.SetActive(false);
        }
    }
    /// <summary>
    /// Atlas id 1 selects uiAtlas and 2 selects petAtlas. Any other id leaves the sprite's atlas
    /// unchanged.
    /// </summary>
    private void SetAtlas(UISprite sprite,int atlasId)
    {
        switch (atlasId)
        {
            case 1:
                sprite.atlas = uiAtlas;
                break;
            case 2:
                sprite.atlas = petAtlas;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Grants the chosen reward and shows its text as a tip. It then shows the result panel with
    /// the paid button, since the free spin is used up, and schedules HideResult by name after 3
    /// seconds. Every finished spin counts toward today's limit, whether or not a reward was set.
    /// </summary>
    void RotateEnd()
    {
        float angle = 0;
        Vector3 axis;

        mRotateObj.localRotation.ToAngleAxis(out angle, out axis);
        if (mRewardInfo != null)
        {
            string res = mRewardInfo.GiveReward();
            if (!string.IsNullOrEmpty(res)) { 
                UIManager.instance.showAlertTip(res);
            }
            if (rlResult != null)
            {
                rlResult.SetActive(true);
                rlFree.SetActive(false);
                rlPrice.SetActive(true);
                SetAtlas(spRewardLogo, mRewardInfo.showPicAtlas);
                spRewardLogo.spriteName = mRewardInfo.showPicName;
                spRewardLogo.MakePixelPerfect();
                labRewardName.text = mRewardInfo.desc;
                Invoke("HideResult", 3);
            }
        }
        LotteryModuleManager.Instance.AddPlayTime();
        RefreshCanStartTimes();

    }
    /// <summary>
    /// Even and odd lights swap between the two sprite names on each call, because flag alternates
    /// between 0 and 1.
    /// </summary>
    void PlayFlickAni()
    {
        for (int i = 0; i < mFlickSprites.Count; i++)
        {
            mFlickSprites[i].spriteName = (i % 2) == flag ? "ZP_LightPoint01" : "ZP_LightPoint02";
        }
        flag = (flag + 1) % 2;
    }

    /// <summary>
    /// Closing is refused while the wheel is in any state other than None, so the reward cannot be
    /// skipped.
    /// </summary>
    public void OnClose()
    {
        if (mState != RotateState.None)
        {
            UIManager.instance.showAlertTip("还没有获得奖励哦~  请稍等片刻！");
            return;
        }
        UIManager.instance.HidePanel(Name, true);
    }

    public float radio = 240;
    public float angleBetween = 15;

    /// <summary>
    /// 自适应位置
    /// </summary>
    [ContextMenu("自适应")]
    public void AutoFit()
    {
        float curAngle = 0;
        while (true)
        {
            Debug.Log(mFlickSpriteParent.childCount + " , " + curAngle);
            float x = radio * Mathf.Cos(curAngle);
            float y = radio * Mathf.Sin(curAngle);
            GameObject newGo = Instantiate(spriteDemo.gameObject) as GameObject;
            newGo.name = "s" + (mFlickSpriteParent.childCount - 1);
            newGo.transform.parent = mFlickSpriteParent;
            newGo.transform.localPosition = new Vector3(x, y, 0);
            newGo.transform.localScale = Vector3.one;
            curAngle += angleBetween * Mathf.PI / 180;
            if (curAngle >= Mathf.PI * 2)
            {
                break;
            }
        }
    }
}
[Serializable]
public class LotteryModuleRewardItem
{
    public UISprite spLogo;
    public UILabel labName;
}
