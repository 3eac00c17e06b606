/*
 * Runs a role-selection panel. The static Show opens the panel through UIManager and calls
 * ShowPage on the instance set in Awake. ShowPage fixes curRoleId, then SetChoiceRole loads the
 * role item and refreshes the model, labels, bars, nodes, price area and fight value. Each frame
 * Update runs the gift and beast countdowns, then turns A/D keys and one-finger horizontal swipes
 * into wrapping Next/Pre steps. The start and mode buttons write role, pet, weapon, equipment and
 * difficulty into GameDataManager before changing scene, or open a difficulty or locked-role view
 * when the role isn't owned. Item events, subscribed in Awake and removed in OnDestroy, refresh
 * whatever they touch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RolesUI : MonoBehaviour
{
    /// <summary>
    /// Panel key given to UIManager; Show, Hide, GoMenu, OnRide, LookOnPet and BackFromeRide all
    /// open or hide the panel through this name.
    /// </summary>
    public const string Name = "RolesPanel";

    /// <summary>
    /// Assigned in Awake; the static Show dereferences it right after ShowPanel, so the panel
    /// object must already exist and have run Awake by then.
    /// </summary>
    public static RolesUI instance;
    /// <summary>
    /// Role count read once in Awake. Role ids run from 100 to 100 + RolesNum - 1 and Next/Pre wrap
    /// inside that range; with 6 roles that is 100..105.
    /// </summary>
    private int RolesNum;
    /// <summary>
    /// Id whose model the scene currently shows. UpdateModel compares it with curRoleId, and each
    /// mode entry sets it to -1 so the next UpdateModel rebuilds the model.
    /// </summary>
    int lastRoleId = 0;
    /// <summary>
    /// Fallback role id used wherever the stored role id reads as 0.
    /// </summary>
    const int MIN_ROLE_ID = 100;
    /// <summary>
    /// Set by OnClose so a second close press can't run GoMenu again; OnEnable clears it.
    /// </summary>
    private bool selectDifficulty = false;

    public GameObject[] roles;
    public StartSceneCtrl sceneCtrl;
    public TweenPosition tPanel;

    /// <summary>
    /// Seconds the pet-icon carousel in slidePetIcon waits between icon swaps.
    /// </summary>
    public float ChangeTime = 3f;

    public UIActivityEnter mActEnter;
    public RolesUIPayArea mRolesUIPayArea;
    public RolesButtonArea mButtonArea;
    public RolesBottomArea mBottomArea;
    public RolesTopArea mTopArea;

    /// <summary>
    /// Role item id, at least 100 once ShowPage has run. Subtracting 100 gives the zero-based index
    /// passed to the scene controller and compared with node slots; adding 200 gives the role's
    /// weapon item id.
    /// </summary>
    public int curRoleId;

    /// <summary>
    /// Item and attributes of curRoleId, set only in SetChoiceRole; the labels, price area, buy and
    /// start methods all read them, so SetChoiceRole must run before any of these.
    /// </summary>
    Item mRole;
    RoleAttr roleAttr;

    public UITweener[] twers;

    public GameObject autoManGif;
    public GameObject petGif;
    public GameObject weaponGif;
    public GameObject equipGif;
    /// <summary>
    /// Start of the hourly gift countdown in GifTimeCount; OnEnable restarts it.
    /// </summary>
    DateTime beginTime;
    public UILabel timeLabel;

    public GameObject RedPoint;

    public TweenRotation petGifCurve;
    public TweenRotation weaponGifCurve;

    public UISprite PetIcon;
    public TweenScale TsCurvePetIcon;
    /// <summary>
    /// Slot in petIndexs of the next sprite the carousel shows; -1 until the carousel first runs.
    /// </summary>
    int lastPetIconIndex = -1;
    /// <summary>
    /// Order in which the carousel shows the sprites "PET" + value.
    /// </summary>
    int[] petIndexs = new int[] {5,3,1,2,4};

    public GameObject EndlessFinger;

    public UILabel BeastTimeLabel;
    /// <summary>
    /// Start of the beast countdown. Beast_CYCLETIME is its length in milliseconds and is 0 until
    /// initBeastTime loads it.
    /// </summary>
    public DateTime BeastStartTime;

    int Beast_CYCLETIME;

    public GameObject TipsFinger;

    /// <summary>
    /// Whether the beast countdown label is meant to show; cleared when the cycle ends.
    /// </summary>
    bool timeCountFlag;

    /// <summary>
    /// Swipe state: mouse holds the touch start point, and Vector2.zero means none has been
    /// recorded yet.
    /// </summary>
    Vector2 mouse = Vector2.zero;
    /// <summary>
    /// Reference axis for the dot product in Update; a dot near 0 means a mostly horizontal move.
    /// </summary>
    Vector2 mouseUp = Vector2.up;
    /// <summary>
    /// A swipe counts only when the dot of its direction with up lies strictly between -0.6 and
    /// 0.6, that is, more than about 53 degrees away from vertical.
    /// </summary>
    float angleValue = 0.6f;
    /// <summary>
    /// Minimum horizontal travel in screen pixels before a swipe steps the role.
    /// </summary>
    float length = 20;
    /// <summary>
    /// Cleared once a swipe fires, so a single touch can step only once until all fingers lift.
    /// </summary>
    bool _active = true;
    /// <summary>
    /// True only for a touch whose Began phase this panel saw; a touch already in progress when
    /// tracking starts is ignored.
    /// </summary>
    bool startTouch = false;
    /// <summary>
    /// Set while another panel is on top, so the first frame back on top resets the swipe state.
    /// </summary>
    bool lockPos = false;

    /// <summary>
    /// While true, NextBtnClick and PreBtnClick return at once. Both of them, and RefreshPage, set
    /// it; within this class only ResetClick clears it.
    /// </summary>
    bool isClick = true;
    public UILabel ShortLbl;
    public UILabel LongLbl;

    /// <summary>
    /// Opens the panel first so instance is active, then shows roleId; a negative id means the
    /// stored selection. Afterwards it tries the gift push pages and refreshes the monthly-gift and
    /// VIP buttons.
    /// </summary>
    public static void Show(int roleId, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(roleId);

        DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.选人界面);
        ShowGiftsBoxManager.Instance.TryShow(ShowGiftsPushPageId.选人界面);

        instance.CheckCUPayMonthlyGift();

        instance.ShowVIPGiftButton();

    }

    public GameObject[] vipButtonIcon;
    public GameObject objCUPayMonthlyBtn;

    void Start()
    {
        // Start runs once per object, and this setup further runs only on the first entry into the
        // game. Without internet the daily login panel opens straight away.
        if (LTUIInterface.instance.IsFirstEnterGame)
        {
            PaymentManager.instance.paymentSdk.InitOperator();
            Debug.Log("初始化运营商SDK--rolesUI");
            if (!PaymentManager.instance.paymentSdk.isHaveInternet)
            {
                UIManager.instance.ShowPanel(DailyLoginPanel.Name);
            }
            //进游戏时初始化视频录制组件
            if (GameDataManager.getCurrentChannel() == GameChannel.Channel_HW_Join_WW)
            {
                PaymentManager.instance.paymentSdk.InitPlayRec();
                Debug.Log("初始化视频录制rolesUI");
            }

            if (GameDataManager.getCurrentChannel() == GameChannel.Channel_CM_OPPO_YZ)
            {
                SDKManager.instance.sdkInstance.ShowInterstitialAd(true);
                Debug.Log("显示插屏广告 -- rolesUI");
            }
        }
    }

    /// <summary>
    /// Moves the menu button collider down: by 80 units in the editor, or by the screen adapter
    /// size when that is positive.
    /// </summary>
    private void SetBoxCliderCenter()
    {
        if (Application.isEditor)
        {
            mmmenuBtn.center = new Vector3(mmmenuBtn.center.x, mmmenuBtn.center.y - 80f);
        }
        else if (PaymentManager.instance.getScreenAdapterSize() > 0)
        {
            mmmenuBtn.center = new Vector3(mmmenuBtn.center.x, mmmenuBtn.center.y - PaymentManager.instance.getScreenAdapterSize());
        }
    }

    /// <summary>
    /// Runs on every enable. It refreshes the more-game button (which may auto-open the promotion
    /// dialog), restarts the hourly timer, rebuilds the gift icons, replays the entry tweens,
    /// re-arms OnClose, and may play an interstitial video.
    /// </summary>
    void OnEnable()
    {
        InitPushMoreGameBtn(true);
        beginTime = DateTime.Now;
        RefreshGift();
        AldeniaManager.instance.aldeniaSDK.ShowInitAdBuyPosition(1);

        foreach (UITweener tw in twers)
        {
            // Resetting before PlayForward makes each enable replay the tween from its start
            // instead of staying at its finished pose.
            tw.ResetToBeginning();
            tw.PlayForward();
        }

        selectDifficulty = false;
        LTUIInterface.instance.EnterElectriyBuyUIFromGame = false;

        // Adds the enter-game activity value only on the first entry of the day, then stamps the
        // entry date.
        if (ActiveValueManager.instance.IsFirstEnterToday())
        {
            ActiveValueManager.instance.AddActivityValue(ActiveValueSrcID.EnterGame);
            ActiveValueManager.instance.LastEnterDate = DateTime.Now;
        }

        if (DataController.IsIos)
        {
            IosFreeVideoManager.PlayVideo(IosVideoType.插屏广告, 0, 0, null);
        }
        else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            if (GMGSDKAssist.isAds_ADOpen())
            {
                GMGSDKAssist.AndroidPlayVideo(3, 0, 0, null);
            }
        }
    }

    /// <summary>
    /// Hides every VIP icon; nothing in this method ever shows one.
    /// </summary>
    private void ShowVIPGiftButton()
    {
        for (int i = 0; i < vipButtonIcon.Length; i++)
        {
            vipButtonIcon[i].SetActive(false);
        }
    }

    void CheckCUPayMonthlyGift()
    {
        Debug.LogError("CU: " + MonthGiftMgr.instance.IsShowMonthGiftBtn() + ":" + PaymentManager.instance.paymentSdk.isCUCard());
        // The monthly-gift button shows only when the gift manager allows it and the SDK's card
        // check is true; in every other case it is hidden.
        if (MonthGiftMgr.instance.IsShowMonthGiftBtn() && PaymentManager.instance.paymentSdk.isCUCard())
        {
            objCUPayMonthlyBtn.SetActive(true);
        }
        else
        {
            objCUPayMonthlyBtn.SetActive(false);
        }
    }

    public void OnClickCUPayMonthlyBtn()
    {
        
    }

    public static void Hide(bool destroy = false)
    {
        UIManager.instance.HidePanel(Name, destroy);
    }

    /// <summary>
    /// Reads "roleId" from the parameters and defaults to 100. A value that fails to parse leaves
    /// TryParse at 0, which ShowPage then turns into 100. It also sets isClick, blocking navigation
    /// until ResetClick.
    /// </summary>
    public void RefreshPage(Dictionary<string, string> param)
    {
        int roleId = 100;
        if (param.ContainsKey("roleId"))
        {
            int.TryParse(param["roleId"], out roleId);
        }
        isClick = true;
        ShowPage(roleId);
    }

    private void ShowPage(int roleId)
    {
        // A negative id falls back to the role stored in LTUIInterface.
        if (roleId < 0)
        {
            curRoleId = LTUIInterface.instance.GetSelectedRoleId();
        }
        else
        {
            curRoleId = roleId;
        }

        // Ids below 100 are taken as zero-based indexes, so 2 becomes 102.
        if (curRoleId < 100)
        {
            curRoleId += 100;
        }
        // If sceneCtrl isn't assigned, it is looked up on the scene object named "Start"; the
        // calls below and CreatePet need it.
        if(sceneCtrl==null)
            sceneCtrl = GameObject.Find("Start").GetComponent<StartSceneCtrl>();
        sceneCtrl.SetMoveNext();
        SetChoiceRole(curRoleId);

        // The scene controller takes the zero-based index, so 102 plays choice 2.
        sceneCtrl.PlayPlayerChoice(curRoleId - 100, true);
        Flush();
        RefreshCurrency();

        ShowTask();

        UpdateEquipSprite(true);

        CreatePet();

        // The reward panel opens at most once per LTUIInterface session, and only if item 102 is
        // owned; the flag is set even when it isn't owned.
        if (!LTUIInterface.instance.HasGaveRoleReward)
        {
            LTUIInterface.instance.HasGaveRoleReward = true;
            if (ItemManager.instance.GetItem(102).Count >= 1)
            {
                UIManager.instance.ShowPanel(RoleRewardGifUI.Name);
            }
        }

        initBeastTime();

        // Stops any earlier pet-icon loop before starting a new one, so only one loop cycles the
        // icon.
        StopCoroutine("slidePetIcon");
        StartCoroutine("slidePetIcon");
    }

    /// <summary>
    /// Shows the beast countdown only when the current reward has been taken and its refresh cycle
    /// since LastRecoverTime hasn't passed. With a 3,600,000 ms cycle and a recovery 20 minutes
    /// ago, 1,200,000 ms have passed, so the label stays with 40 minutes left.
    /// </summary>
    public void initBeastTime()
    {
        KillBeastManager mKillBeastMgr = KillBeastManager.instance;

        timeCountFlag = mKillBeastMgr.HasGotCurReward;

        BeastTimeLabel.gameObject.SetActive(timeCountFlag);

        if (timeCountFlag)
        {
            Beast_CYCLETIME = mKillBeastMgr.GetRefreshCycleTime();
            BeastStartTime = mKillBeastMgr.LastRecoverTime;
            TimeSpan ts = DateTime.Now - BeastStartTime;
            double timeStamp = ts.TotalMilliseconds;

            if (timeStamp >= Beast_CYCLETIME)
            {
                timeCountFlag = false;
                BeastTimeLabel.gameObject.SetActive(false);
            }
        }

        // 判断显示引导
        bool flag = KillBeastManager.instance.ShowEnterTips && ModelLevelManager.instance.lastLevelIndex() < 6 && ModelLevelManager.instance.lastLevelIndex() >= 2;
        // The guide finger shows only while ShowEnterTips is set and the last level index lies
        // from 2 to 5.
        TipsFinger.SetActive(flag);
    }

    IEnumerator slidePetIcon()
    {
        // With a pet selected, shows that pet's icon and ends; pet ids start at 31, so pet 33
        // gives "PET3". With no pet, the inner loop never exits and cycles the icon for as long as
        // the coroutine runs.
        while (true)
        {
            int selectIndex = PetManager.SharedPetManager().GetSelectedPetId();
            if (selectIndex > 0)
            {
				
                int petIndex = selectIndex - 31 + 1;
                PetIcon.spriteName = "PET" + petIndex;
                PetIcon.SetMaxScale(135);
                yield break;
            }

            if (lastPetIconIndex == -1) lastPetIconIndex = 0;
            while (true)
            {
                // Registers OnPetIconScaleEnd so the end of each shrink swaps the sprite and
                // starts the grow-back.
                EventDelegate.Add(TsCurvePetIcon.onFinished, OnPetIconScaleEnd);

                yield return new WaitForSeconds(ChangeTime);

                // Re-arms OnPetIconScaleEnd so it handles the end of this shrink exactly once.
                petIconAniEnd = false;

                // Each pass shrinks the icon from full size to nothing; OnPetIconScaleEnd then
                // grows it back.
                TsCurvePetIcon.from = Vector3.one;
                TsCurvePetIcon.to = Vector3.zero;

                TsCurvePetIcon.ResetToBeginning();

                TsCurvePetIcon.PlayForward();
            }
        }
    }

    /// <summary>
    /// Guard for OnPetIconScaleEnd. The same onFinished list also fires when the grow-back ends,
    /// and the flag makes that second call do nothing.
    /// </summary>
    bool petIconAniEnd = false;

    /// <summary>
    /// Swaps in the next sprite while the icon is invisible, then plays zero-to-one. The index
    /// wraps modulo 5, so after slot 4 ("PET4") comes slot 0 ("PET5").
    /// </summary>
    public void OnPetIconScaleEnd()
    {
        if (petIconAniEnd == false)
        {
            petIconAniEnd = true;
            PetIcon.spriteName = "PET" + petIndexs[lastPetIconIndex];
            PetIcon.SetMaxScale(135);
            TsCurvePetIcon.from = Vector3.zero;
            TsCurvePetIcon.to = Vector3.one;
            TsCurvePetIcon.ResetToBeginning();
            TsCurvePetIcon.PlayForward();

            lastPetIconIndex++;
            lastPetIconIndex %= 5;

        }
    }

    private void GiveBuyTailuoReward()
    {
        // Grants two of item 1300, one of item 1301 and 1680 coins, then shows a tip listing them.
        ItemManager.instance.AddItem(1300, 2);
        ItemManager.instance.AddItem(1301, 1);
        ItemManager.instance.AddItem(ItemID.Coin, 1680);
        UIManager.instance.showAlertTip("恭喜你获得\n定位炸弹x2\n全屏炸弹x1\n金币x1680");
    }

    private void CreatePet()
    {
        // Spawns a scene pet only when one is selected (id above 0); it needs sceneCtrl, which
        // ShowPage ensures first.
        if (PetManager.SharedPetManager().GetSelectedPetId() > 0)
        {
            sceneCtrl.CreatePet(PetManager.SharedPetManager().GetSelectedPetId());
        }
    }

    void SelectRandomRole()
    {
        // k is the chance of keeping the current role: 0.2 by default, 0.5 on the listed channel,
        // and 1 under the operator SDK. The roll is in [0, 1], so with k = 1 no role is ever
        // picked.
        float k = 0.2f;
        if (GameDataManager.getCurrentChannel() == GameChannel.Channel_TXWYB_XMB)
        {
            k = 0.5f;
        }

        if (AldeniaManager.instance.aldeniaSDK.isOperators())
        {
            k = 1f;
        }

        float Antiflag = UnityEngine.Random.Range(0f, 1f);
        if (Antiflag > k)
        {
            // Picks role 100 when the last level index is 1, else role 104 if it isn't owned, else
            // an integer from 0 to 5.
            if (ModelLevelManager.instance.lastLevelIndex() == 1)
            {
                LTUIInterface.instance.SelectRole(100);
            }
            else if (ItemManager.instance.GetItem(104).Count == 0)
            {
                LTUIInterface.instance.SelectRole(104);
            }
            else
            {
                LTUIInterface.instance.SelectRole(UnityEngine.Random.Range(0, 6));
            }
        }
    }

    void Awake()
    {
        // instance is set before anything else so the static Show can use it; the two listeners
        // added here are removed in OnDestroy.
        instance = this;
        SetSpecialChanelTxt();
        RolesNum = RoleManager.instance.GetRoleCount();
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnRoleUnlockEvent);
    }


    public GameObject ADSChanelTxt;

    private BoxCollider[] BUttonList;
    public BoxCollider mmmenuBtn;
    public BoxCollider BoxCloleftBtn;
    public BoxCollider CoinBtn;
    private TweenPosition[] equipTps;
    private TweenPosition[] newEquipTps;
    private GameObject lastEquipSprite;

    /// <summary>
    /// The channel text shows only when the SDK's channel check returns true.
    /// </summary>
    void SetSpecialChanelTxt()
    {
        ADSChanelTxt.SetActive(AldeniaManager.instance.aldeniaSDK.IsOppoChannel());
    }

    public void ShowAutomFamily()
    {
        // Closes the sign-in panel first, as most button handlers here do, so the new panel isn't
        // opened under it.
        hideSignIn();
        MusicManager.instance.PlayBtnClick();
        FightGiftUI.Show(EnterGifType.family);
        MusicManager.instance.PlayUltraManGif();
    }

    public void ShowEquipgif()
    {
        hideSignIn();
        MusicManager.instance.PlayBtnClick();
 
        UIManager.instance.ShowPanel(EquipGiftUI.Name, 0);
        MusicManager.instance.PlayEquipGif();
    }

    /// <summary>
    /// Hides all four gift icons, then lets CheckIosHandle re-show pet or weapon on Android or in
    /// the editor. At most one of role gift or equipment gift is then shown, with role gift checked
    /// first. If neither applies the hourly timer label is hidden, and nothing here shows it again.
    /// </summary>
    void RefreshGift()
    {
        autoManGif.SetActive(false);
        equipGif.SetActive(false);
        petGif.SetActive(false);
        weaponGif.SetActive(false);

        CheckIosHandle(); 

        if (!RoleManager.instance.IsAllRoleUnlock() && !RoleManager.instance.IsRoleGiftHasBuy())
        {
            autoManGif.SetActive(true);
        }
        else if (!EquipmentManager.instance.IsGetAllEquip() && !EquipmentManager.instance.IsEquipGiftHasBuy())
        {
            equipGif.SetActive(true);
        }
        else
        {
            timeLabel.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // Pairs the listeners added in Awake so a destroyed panel gets no more item events.
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnRoleUpgradeEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnRoleUnlockEvent);
    }

    void Update()
    {
        // Both countdowns tick every frame, even while another panel covers this one.
        GifTimeCount();
        BeastTimeCount();

        // Input is read only while this panel is on top; otherwise lockPos forces a reset on the
        // first frame back.
        if (UIManager.instance.GetTopPanel() != gameObject)
        {
            lockPos = true;
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                PreBtnClick();
            }
            else if (Input.GetKeyDown(KeyCode.D))
            {
                NextBtnClick();
            }
            int count = Input.touchCount;
            // With no fingers down, or after a lock, swipe tracking fully resets. Two or more
            // fingers fall through both branches and change nothing.
            if (count == 0 || lockPos == true)
            {
                mouse = Vector2.zero;
                _active = true;
                startTouch = false;
                lockPos = false;
            }
            else if (count == 1 && _active)
            {
                Touch t = Input.GetTouch(0);
                // Ignores a touch that was already moving when tracking began, such as one carried
                // over from another panel, until it lifts.
                if (!startTouch)
                {
                    if (t.phase == TouchPhase.Began)
                    {
                        startTouch = true;
                    }
                    else
                    {
                        startTouch = false;
                        return;
                    }
                }
                // The first tracked frame only records the start point; later frames measure from
                // it.
                if (mouse != Vector2.zero)
                {
                    Vector2 now = t.position;
                    // Example: a start of (300,500) and now (270,505) give a delta of (-30,5). Its
                    // dot with up is about 0.16, which is inside ±0.6, and 30 ≥ 20 leftward, so
                    // NextBtnClick fires.
                    float angleV = Vector2.Dot(mouseUp, (now - mouse).normalized);
                    if (angleV > -angleValue && angleV < angleValue)
                    {
                        if (mouse.x - now.x >= length)
                        {
                            NextBtnClick();
                            // Clearing _active limits each touch to one step, however far it
                            // moves.
                            _active = false;
                        }
                        else if (now.x - mouse.x >= length)
                        {
                            PreBtnClick();
                            _active = false;
                        }
                    }
                }
                else
                {
                    mouse = t.position;
                }
            }
        }
    }

    /// <summary>
    /// Counts down one hour from beginTime and shows minutes:seconds:hundredths. With 1,234,567 ms
    /// elapsed, 2,365,433 ms are left, shown as "39:25:43".
    /// </summary>
    void GifTimeCount()
    {
        //每小时刷新一次，显示倒计时
        TimeSpan ts = DateTime.Now - beginTime;
        int timeStamp = (int)(ts.TotalMilliseconds);
        if (timeStamp < 0 || timeStamp > 3600000)
        {
            //出现异常，设置的时间过小或被人为的调小了系统时间，需要重新设置计时时间
            beginTime = DateTime.Now;
        }
        int timeStampLeft = 3600000 - timeStamp;
        int minute = timeStampLeft / (1000 * 60);
        int second = (timeStampLeft / 1000) % 60;
        int mil = (timeStampLeft % 1000) / 10;

        timeLabel.text = minute.ToString("D2") + ":" + second.ToString("D2") + ":" + mil.ToString("D2");
    }

    /// <summary>
    /// Counts down Beast_CYCLETIME from BeastStartTime and shows hours:minutes:seconds; 5,400,000
    /// ms left shows "01:30:00". With Beast_CYCLETIME still 0, any positive elapsed time counts as
    /// past the cycle and restarts the start time.
    /// </summary>
    void BeastTimeCount()
    {
        TimeSpan ts = DateTime.Now - BeastStartTime;
        int timeStamp = (int)(ts.TotalMilliseconds);
        if (timeStamp < 0 || timeStamp > Beast_CYCLETIME)
        {
            //出现异常，设置的时间过小或被人为的调小了系统时间，需要重新设置计时时间
            BeastStartTime = DateTime.Now;
        }

        //timeStampLeft <=0 刷新倒计时时间
        int timeStampLeft = Beast_CYCLETIME - timeStamp;
        if (timeStampLeft <= 0)
        {
            timeCountFlag = false;
            BeastTimeLabel.gameObject.SetActive(false);
        }

        int hour = timeStampLeft / (1000 * 60 * 60);
        int minute = (timeStampLeft / (1000 * 60)) % 60;
        int second = (timeStampLeft / 1000) % 60;

        BeastTimeLabel.text = hour.ToString("D2") + ":" + minute.ToString("D2") + ":" + second.ToString("D2");
    }

    public void ShowTask()
    {
    }

    /// <summary>
    /// Opens the one-key push panel for the task's item only when the task has exactly one package
    /// and that package is tagged "role".
    /// </summary>
    public void OnUITaskChange(object sender, GameEvent evt)
    {
        ShowTask();
        UITaskChangeEvent e = (UITaskChangeEvent)evt;
        int taskId = e.curTaskId;
        UITaskMessage taskMessage = UITaskManager.instance.GetTaskMessageById(taskId);
        if (taskMessage.packages[0].tag == "role" && taskMessage.packages.Count == 1)
        {
            PushOneKeyPanel.Show(taskMessage.packages[0].itemId);
        }

    }

    void ShowBuyOrUpgradeButton()
    {
        // Buy shows only when the role isn't owned. Upgrade, the remaining-level count and the
        // light show below level 5; level 2 shows "3".
        bool hasBuy = mRole.Count > 0;
        mButtonArea.buttonBuy.gameObject.SetActive(!hasBuy);
        int curLevel = mRole.Level;
        if (curLevel < 5)
        {
            mButtonArea.buttonUpgrade.gameObject.SetActive(hasBuy);
            mButtonArea.labNums.text = (5 - curLevel).ToString();

            mButtonArea.rlNums.SetActive(true);
            mButtonArea.buttonLight.SetActive(true);
        }
        else
        {
            mButtonArea.buttonUpgrade.gameObject.SetActive(false);
            mButtonArea.rlNums.SetActive(false);
            mButtonArea.buttonLight.SetActive(false);
        }
        // The count label needs both ownership and a level below 5, so an unowned role hides it
        // even though the group around it is shown.
        mButtonArea.labNums.gameObject.SetActive(hasBuy && curLevel < 5);

        // Role 102 maps to weapon 302; the red point marks a weapon the player doesn't own.
        int weaponId = this.curRoleId - 100 + 300;
        RedPoint.SetActive(ItemManager.instance.GetItem(weaponId).Count == 0);
    }

    void Flush()
    {

    }

    public void PlayRoleMusic()
    {
        MusicManager.instance.StopUIMusic();
        MusicManager.instance.PlayerRoleSound(this.curRoleId);
    }

    public void NextBtnClick()
    {
        // One step per ResetClick: the flag set here blocks further steps until it is cleared.
        if (isClick)
            return;
        MusicManager.instance.PlayBtnClick();
        isClick = true;
        sceneCtrl.SetMoveNext();
        // Wraps from the last id back to 100; with 6 roles, 105 goes to 100.
        if (curRoleId < RolesNum - 1 + 100)
        {
            SetChoiceRole(curRoleId + 1);
        }
        else
        {
            SetChoiceRole(100);
        }
        // Runs after SetChoiceRole, so it plays the new role's index.
        sceneCtrl.PlayPlayerChoice(curRoleId - 100, true);
        UpdateEquipSprite(false);
    }

    public void PreBtnClick()
    {
        if (isClick)
            return;
        MusicManager.instance.PlayBtnClick();
        isClick = true;
        sceneCtrl.SetMovePre();
        // Wraps from 100 to the last id; with 6 roles, 100 goes to 105. It passes false where
        // NextBtnClick passes true.
        if (curRoleId > 100)
        {
            SetChoiceRole(curRoleId - 1);
        }
        else
        {
            SetChoiceRole(RolesNum - 1 + 100);
        }
        sceneCtrl.PlayPlayerChoice(curRoleId - 100, false);
        UpdateEquipSprite(true);
    }

    /// <summary>
    /// Central role switch: it sets curRoleId, mRole and roleAttr first, because the tween, music,
    /// labels and model steps below all read them.
    /// </summary>
    void SetChoiceRole(int roleId)
    {
        bool isEquip = false;
        curRoleId = roleId;

        mRole = ItemManager.instance.GetItem(roleId);
        roleAttr = RoleManager.instance.getRoleAttr(roleId);

        ResetTween();
        PlayRoleMusic();
        UpdateRoleAttr();

        // 播放模型
        UpdateModel();
    }

    void ResetTween()
    {
        tPanel.ResetToBeginning();
        tPanel.PlayForward();
    }

    /// <summary>
    /// Re-enables Next/Pre navigation; no other method in this class clears isClick.
    /// </summary>
    public void ResetClick()
    {
        isClick = false;
    }

    void RefreshCurrency()
    {
        // Both labels show the live item counts for coin and diamond.
        mTopArea.labCoin.text = ItemManager.instance.GetItem(ItemID.Coin).Count.ToString();
        mTopArea.labDiamond.text = ItemManager.instance.GetItem(ItemID.Diamond).Count.ToString();
    }

    void UpdatePayInfo()
    {
        // An owned role hides the whole price area and the luck button. An unowned one shows the
        // luck button only for role 101.
        if (mRole.Count <= 0)
        {
            RoleAttr roleAttr = RoleManager.instance.getRoleAttr(mRole.itemId);
            mRolesUIPayArea.rlContent.SetActive(true);
            if (curRoleId == 101)
            {
                mButtonArea.luckButton.RefreshBtn(ShowLuck, 101);
            }
            else
            {
                mButtonArea.luckButton.Close();
            }

            // The price shown is the first that is positive, in the order coin, diamond, then
            // money. If none is, a fragment-only price hides the currency row, and with no
            // fragment either the role is shown as free. A missing config only logs and leaves the
            // area as it was.
            PayConfigItem config = PayConfigManager.getPayConfig(roleAttr.unlockPayConfigId);
            if (config != null)
            {
                mRolesUIPayArea.rlCurrency.SetActive(true);
                mRolesUIPayArea.labFragment.gameObject.SetActive(true);

                if (config.buyInFragmentId > 0)
                {
                    mRolesUIPayArea.rlFragment.SetActive(true);
                    Item f = ItemManager.instance.GetItem(config.buyInFragmentId);
                    mRolesUIPayArea.spFragment.spriteName = f.spriteName;
                    // Shows owned over needed fragments, e.g. "7/20".
                    mRolesUIPayArea.labPriceInFragment.text = f.Count + "/" + config.priceInFragment;
                }
                else
                {
                    mRolesUIPayArea.rlFragment.SetActive(false);
                }

                if (config.priceInCoin > 0)
                {
                    mRolesUIPayArea.spCurrency.gameObject.SetActive(true);
                    mRolesUIPayArea.spCurrency.spriteName = "xr_jinbitubiao";
                    mRolesUIPayArea.labPrice.text = (config.priceInCoin).ToString();
                }
                else if (config.priceInDiamond > 0)
                {
                    mRolesUIPayArea.spCurrency.gameObject.SetActive(true);
                    mRolesUIPayArea.spCurrency.spriteName = "xr_zuanshitubiao";
                    mRolesUIPayArea.labPrice.text = (config.priceInDiamond).ToString();
                }
                else if (config.priceInMoney > 0)
                {
                    mRolesUIPayArea.spCurrency.gameObject.SetActive(false);
                    mRolesUIPayArea.labPrice.text = config.priceInMoney + " 元";
                }
                else
                {
                    if (config.buyInFragmentId > 0)
                    {
                        mRolesUIPayArea.labFragment.gameObject.SetActive(false);
                        mRolesUIPayArea.rlCurrency.SetActive(false);
                    }
                    else
                    {
                        mRolesUIPayArea.spCurrency.gameObject.SetActive(false);
                        mRolesUIPayArea.labPrice.text = "免费购买";
                    }
                }

                // In validate mode a money price uses the long label with the role name; every
                // other case uses the short label with fixed text.
                if (EndlessManager.instance.IsShowValidateUI())
                {
                    if (config.priceInMoney > 0)
                    {
                        ShortLbl.gameObject.SetActive(false);
                        LongLbl.gameObject.SetActive(true);
                        LongLbl.text = "购买\n" + mRole.name;
                        LongLbl.fontSize = 30;
                    }
                    else
                    {
                        LongLbl.gameObject.SetActive(false);
                        ShortLbl.gameObject.SetActive(true);
                        ShortLbl.text = "购买";
                    }
                }
                else
                {
                    LongLbl.gameObject.SetActive(false);
                    ShortLbl.gameObject.SetActive(true);
                    ShortLbl.text = "获得";
                }
            }
            else
            {
                Debug.Log("获取等级价格配置出错");
            }
        }
        else
        {
            mButtonArea.luckButton.Close();
            mRolesUIPayArea.rlContent.SetActive(false);
        }
    }

    /// <summary>
    /// Callback from the luck button: a true result hides the price content, and false shows it.
    /// </summary>
    void ShowLuck(bool reslt)
    {
        mRolesUIPayArea.rlContent.SetActive(!reslt);
    }

    void UpdataLabels()
    {
        mTopArea.labTitle.text = mRole.name;

        mBottomArea.labSkill.text = roleAttr.skill;
        mBottomArea.labLevel.text = "LV." + mRole.Level;

        // At level 5 quality sprite 1 is used; below that, the role's own quality picks the
        // sprite.
        int spriteIndex = (mRole.Level >= 5) ? 1 : mRole.quality;
        mBottomArea.qualitySprite.spriteName = EquipmentManager.instance.GetQualitySpriteName(spriteIndex);
        mBottomArea.qualitySprite.MakePixelPerfect();


        // The plain description is written only for an unowned role or level 1; owned higher
        // levels rely on the per-level text below.
        if (mRole.Count > 0 && mRole.Level > 1)
        {
        }
        else
        {
            mBottomArea.labDesc.text = mRole.description;
        }

      

        // Chooses the attribute string for levels 1 to 5; any other level leaves key empty, and
        // the description stays as set above.
        string key = "";
        switch (mRole.Level)
        {
            case 1: key = roleAttr.attr1; break;
            case 2: key = roleAttr.attr2; break;
            case 3: key = roleAttr.attr3; break;
            case 4: key = roleAttr.attr4; break;
            case 5: key = roleAttr.attr5; break;
        }

        if (!key.Equals(""))
        {
            // The text before the first comma becomes the description in both branches.
            string[] strs = key.Split(',');
            if (strs[1].Length != 0)
            {
                mBottomArea.labDesc.text = strs[0];
            }
            else
            {
                mBottomArea.labDesc.text = strs[0];
            }
        }
    }

    /// <summary>
    /// Refresh order for one role: buttons, bars, labels, nodes, price area, then fight value.
    /// </summary>
    private void UpdateRoleAttr()
    {
        ShowTask();
        ShowBuyOrUpgradeButton();

        UpdateHearts();
        UpdataLabels();
        UpdateNodes();
        UpdatePayInfo();
        UpdateFightValue();
    }

    public void UpdateEquipSprite(bool isleft)
    {
        // The equipment sprite comes from the role; the weapon sprite comes from item curRoleId +
        // 200, scaled to at most 130.
        this.mBottomArea.equipSprite.spriteName = EquipmentManager.instance.GetEquipSpriteByRole(this.curRoleId);
        int weaponIndex = this.curRoleId - 100 + 300;
        this.mBottomArea.weaponSprite.spriteName = ItemManager.instance.GetItem(weaponIndex).spriteName;
        this.mBottomArea.weaponSprite.SetMaxScale(130);
    }
    /// <summary>
    /// Fight value shown before and target after; both start at 5, and the animation counts from
    /// the first to the second.
    /// </summary>
    int lastFightValue = 5;
    int nowFightValue = 5;

    /// <summary>
    /// Starts the count animation only when the role's fight value differs from the last one shown.
    /// </summary>
    public void UpdateFightValue()
    {
        RolePropertyConfig property = RolePropertyManager.instance.GetRoleProperty(curRoleId);
        nowFightValue = property.FightValue;
        if (nowFightValue == lastFightValue)
            return;
        StartCoroutine("ShowFightAni");
    }

    /// <summary>
    /// Animation progress from 0 to 1, shared across runs and reset to 0 when a run ends.
    /// </summary>
    float valuePercent = 0;

    IEnumerator ShowFightAni()
    {
        // Progress grows by frame time, so a run lasts about one second; halfway, going from 5 to
        // 105 shows 55. When it ends, the new value becomes the start of the next run.
        while (valuePercent <= 1)
        {
            valuePercent += Time.deltaTime;
            int curValue = (int)Mathf.Lerp(lastFightValue, nowFightValue, valuePercent);
            mBottomArea.fightValue.ShowContent("" + curValue);
            yield return new WaitForEndOfFrame();
        }
        valuePercent = 0;
        lastFightValue = nowFightValue;
    }

    /// <summary>
    /// True normally. StartGameDontChangeRole sets it false for the duration of its calls, so the
    /// entry methods use the stored role id instead of mRole and skip the lock view.
    /// </summary>
    bool isSetRole = true;

    private void UpdateModel()
    {
        // The same role just replays the select animation; a new role is recorded and the boat and
        // models are rebuilt by zero-based index.
        if (curRoleId == this.lastRoleId)
        {
            this.sceneCtrl.PlaySingleSelect();
        }
        else
        {
            this.lastRoleId = this.curRoleId;

            if (this.sceneCtrl != null)
            {
                this.sceneCtrl.UpdateBoatAndRoles(this.curRoleId - 100);
            }
        }
    }

    private void UpdateRoleModelArray()
    {
    }

    void UpdateHearts()
    {
        // Fills the first Level bars of both rows; at level 3 with five bars, bars 0 to 2 are
        // filled. The hurt row is indexed with the life row's length.
        int curLevel = mRole.Level;
        for (int i = 0; i < mTopArea.lifes.Length; i++)
        {
            mTopArea.lifes[i].spriteName = (i < curLevel) ? "UI_XR_shengmingtiao" : "UI_XR_shengmingtiaodi";
            mTopArea.lifes[i].MakePixelPerfect();

            mTopArea.hurts[i].spriteName = (i < curLevel) ? "UI_XR_gongjitiao" : "UI_XR_gongjitiaodi";
            mTopArea.hurts[i].MakePixelPerfect();
        }
    }

    void UpdateNodes()
    {
        // Node i stands for role 100 + i: the shown role gets the selected sprite, other owned
        // roles the owned sprite, and the rest the empty sprite.
        for (int i = 0; i < mBottomArea.nodes.Length; i++)
        {
            if (i == (mRole.itemId - 100))
            {
                mBottomArea.nodes[i].spriteName = "xr_xuanzhongdian";
            }
            else
            {
                if (ItemManager.instance.GetItem(i + 100).Count > 0)
                {
                    mBottomArea.nodes[i].spriteName = "xr_yongyoudian";
                }
                else
                {
                    mBottomArea.nodes[i].spriteName = "xr_weixuanzhongdian";
                }
            }
        }
    }

    void OnBuy()
    {
        // Clearing startTouch stops the touch that pressed buy from continuing as a swipe.
        startTouch = false;
        MusicManager.instance.PlayBtnClick();
        // Buys one unit of the role with its unlock pay config; on success BuyRoleResult opens the
        // one-key panel.
        PayTools.BuyItem(mRole.itemId, roleAttr.unlockPayConfigId, 1, PayPos.RolesUI, BuyRoleResult);
    }

    void BuyRoleResult(bool result)
    {
        if (result)
        {
            PushOneKeyPanel.Show(mRole.itemId);
        }
    }

    void OnUpgrade()
    {
        hideSignIn();
        MusicManager.instance.PlayBtnClick();
        UpgradeUI.Show(mRole.itemId, EnterUpgradeUIReason.Normal);
    }

    void OnClose()
    {
        // Returns to the menu only once per enable; OnEnable re-arms it.
        if (!selectDifficulty)
        {
            GoMenu();
            MusicManager.instance.PlayBtnClick();
            selectDifficulty = true;
        }
    }

    void GoMenu()
    {
        hideSignIn();
        MusicManager.instance.TurnVolumeOn();
        // Stores the shown role as the selection, switches to menu music, hides this panel and
        // tells the scene controller to zoom out.
        LTUIInterface.instance.SelectRole(mRole.itemId);
        MusicManager.instance.PauseBGM();
        MusicManager.instance.PlayMenuBGM();
        UIManager.instance.HidePanel(Name);
        this.sceneCtrl.SendMessage("ZoomOut");
    }

    public void StartGameDontChangeRole(EnterLockRoleRrom from = EnterLockRoleRrom.level)
    {
        // Every path below runs with isSetRole false, so entry uses the stored role instead of the
        // shown one; the flag is restored afterwards.
        isSetRole = false;
        if (from == EnterLockRoleRrom.level)
        {
            StartGame();
        }
        else if (from == EnterLockRoleRrom.endless)
        {
            if (LTUIInterface.instance.CurEndlessType == EndlessType.BossMode)
            {
                EnterEndless();
            }
            else
            {
                // Collect mode writes the stored role id, or 100 if that reads 0, before loading
                // the endless scene.
                int tmpcurrentRoleId = GameDataManager.getCurrentRoleId();
                if (tmpcurrentRoleId == 0)
                {
                    GameDataManager.setVal(G_DataType.SelRoleID, MIN_ROLE_ID);
                }
                else
                {
                    GameDataManager.setVal(G_DataType.SelRoleID, tmpcurrentRoleId);
                }

                LTUIInterface.instance.GotoEndlessScene(EndlessType.CollectMode);
            }
        }
        else if (from == EnterLockRoleRrom.towerEndless)
        {
            EnterTowerEndless();
        }
        else
        {
            EnterActivity();
        }
        isSetRole = true;
    }

    public void OnStartGameClick(UnityEngine.Object ob)
    {
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择界面", "剧情模式按钮", "");
        // The game style is the integer after the first ten characters of the clicked object's
        // name; the remainder must parse as an int.
        int gameModel = int.Parse(ob.name.Substring(10));
        GameDataManager.setVal(G_DataType.GameStyle, gameModel);
        GameDataManager.setVal(G_DataType.SelGameDifficulty, LTUIInterface.instance.UIGameDifficulty);
        LTUIInterface.instance.gameModel = (GameModel)gameModel;
        StartGame();
    }

    public void EnterActivity()
    {
        hideSignIn();

        MusicManager.instance.PlayBtnClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择界面", "多人PK按钮", "");
        // Writes difficulty, weapon and equipment before any branch, so they are stored even when
        // a difficulty or lock view opens instead.
        GameDataManager.setVal(G_DataType.SelGameDifficulty, LTUIInterface.instance.UIGameDifficulty);
        GameDataManager.setVal(G_DataType.SelWeaponId, UIWeaponManager.instance.GetCurWeaponId());
        GameDataManager.setVal(G_DataType.SelEquipID, EquipmentManager.instance.GetCurrentEquipId());
        LTUIInterface.instance.gameModel = GameModel.活动;

        // With no difficulty chosen, the difficulty view opens. Otherwise an owned role enters the
        // activity, an unowned one enters with the stored role when isSetRole is false, and
        // otherwise the lock view opens.
        if (!LTUIInterface.instance.HasChooseDifficult)
        {
            DifficultyChoice.Show(OpenEggFrom.Mode);

        }
        else if (mRole.Count > 0)
        {
            GameDataManager.setVal(G_DataType.SelRoleID, mRole.itemId);
            lastRoleId = -1;
            mActEnter.roleId = mRole.itemId;
            mActEnter.OnActivity();
        }
        else
        {
            if (!isSetRole)
            {
                int id = GameDataManager.getCurrentRoleId();
                if (id == 0)
                {
                    id = MIN_ROLE_ID;
                }
                lastRoleId = -1;
                mActEnter.roleId = id;
                mActEnter.OnActivity();
            }
            else
                LockRoleViewUI.Show(mRole.itemId, EnterLockRoleRrom.normal);
        }
    }

    public void EnterEndless()
    {
		// Same routing as EnterActivity, but it also stores the pet and style 5, and it enters the
		// endless scene.
		hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择界面", "无尽模式按钮", "");
        GameDataManager.setVal(G_DataType.SelGameDifficulty, LTUIInterface.instance.UIGameDifficulty);
        GameDataManager.setVal(G_DataType.SelWeaponId, UIWeaponManager.instance.GetCurWeaponId());
        GameDataManager.setVal(G_DataType.SelEquipID, EquipmentManager.instance.GetCurrentEquipId());
        GameDataManager.setVal(G_DataType.SelPetID, PetManager.SharedPetManager().GetSelectedPetId());
        GameDataManager.setVal(G_DataType.GameStyle, 5);
        LTUIInterface.instance.gameModel = GameModel.无尽模式;

        if (!LTUIInterface.instance.HasChooseDifficult)
        {
            DifficultyChoice.Show(OpenEggFrom.EndLess);

        }
        else if (mRole.Count > 0)
        {
            GameDataManager.setVal(G_DataType.SelRoleID, mRole.itemId);
            LTUIInterface.instance.SelectRole(mRole.itemId);
            lastRoleId = -1;
            LTUIInterface.instance.GotoEndlessScene();
        }
        else
        {
            if (!isSetRole)
            {
                int id = GameDataManager.getCurrentRoleId();
                if (id == 0)
                {
                    id = MIN_ROLE_ID;
                }
                GameDataManager.setVal(G_DataType.SelRoleID, id);
                LTUIInterface.instance.SelectRole(id);
                lastRoleId = -1;
                LTUIInterface.instance.GotoEndlessScene();
            }
            else
                LockRoleViewUI.Show(mRole.itemId, EnterLockRoleRrom.endless);
        }
    }

    /// <summary>
    /// 进入无尽塔防模式
    /// </summary>
    public void EnterTowerEndless()
    {
        // Same routing as EnterEndless with style 6, but no pet is stored here, and it enters the
        // tower endless scene.
        hideSignIn();
        GameDataManager.setVal(G_DataType.SelGameDifficulty, LTUIInterface.instance.UIGameDifficulty);
        GameDataManager.setVal(G_DataType.SelWeaponId, UIWeaponManager.instance.GetCurWeaponId());
        GameDataManager.setVal(G_DataType.SelEquipID, EquipmentManager.instance.GetCurrentEquipId());
        GameDataManager.setVal(G_DataType.GameStyle, 6);
        LTUIInterface.instance.gameModel = GameModel.无尽塔防模式;

        if (!LTUIInterface.instance.HasChooseDifficult)
        {
            DifficultyChoice.Show(OpenEggFrom.TowerEndLess);

        }
        else if (mRole.Count > 0)
        {
            GameDataManager.setVal(G_DataType.SelRoleID, mRole.itemId);
            lastRoleId = -1;
            LTUIInterface.instance.GotoTowerEndlessScene();
        }
        else
        {
            if (!isSetRole)
            {
                int id = GameDataManager.getCurrentRoleId();
                if (id == 0)
                {
                    id = MIN_ROLE_ID;
                }
                GameDataManager.setVal(G_DataType.SelRoleID, id);
                lastRoleId = -1;
                LTUIInterface.instance.GotoTowerEndlessScene();
            }
            else
                LockRoleViewUI.Show(mRole.itemId, EnterLockRoleRrom.towerEndless);
        }
    }
    public void StartGame()
    {
        MusicManager.instance.PlayBtnClick();

        // With no difficulty chosen, the difficulty view opens first. An owned role, or any call
        // from StartGameDontChangeRole, starts the game. Otherwise the unowned-role handling below
        // runs.
        if (!LTUIInterface.instance.HasChooseDifficult)
        {
            DifficultyChoice.Show(OpenEggFrom.Normal);
        }
        else if (mRole.Count > 0 || !isSetRole)
        {
            // startRole is mRole unless isSetRole is false; in that case it is the stored role, or
            // 100 when the stored id reads 0.
            Item startRole = mRole;
            if (isSetRole)
            {
                GameDataManager.setVal(G_DataType.SelRoleID, mRole.itemId);
            }
            else
            {
                int id = GameDataManager.getCurrentRoleId();
                if (id == 0)
                {
                    GameDataManager.setVal(G_DataType.SelRoleID, MIN_ROLE_ID);
                }
                else
                {
                    GameDataManager.setVal(G_DataType.SelRoleID, id);
                }
                startRole = ItemManager.instance.GetItem(id == 0 ? MIN_ROLE_ID : id);
            }

            GameDataManager.setVal(G_DataType.SelPetID, PetManager.SharedPetManager().GetSelectedPetId());
            GameDataManager.setVal(G_DataType.SelWeaponId, UIWeaponManager.instance.GetCurWeaponId());
            GameDataManager.setVal(G_DataType.SelEquipID, EquipmentManager.instance.GetCurrentEquipId());
            // Both weapon level and equipment level are taken from the starting role's level.
            GameDataManager.setVal(G_DataType.SelGameRoleWeaponLVL, startRole.Level);
            GameDataManager.setVal(G_DataType.SelEquipLvl, startRole.Level);
            GameDataManager.setVal(G_DataType.SelGameDifficulty, LTUIInterface.instance.UIGameDifficulty);
            LTUIInterface.instance.SelectRole(startRole.itemId);
            LTUIInterface.instance.IsTestPet = false;

            // Only three models act here. Normal mode also closes the pet panels before loading,
            // level mode opens the level panel, and activity opens the VS panel.
            switch (LTUIInterface.instance.gameModel)
            {
                case GameModel.NormalType:
                    if (UIManager.instance.GetPanel(PetAtlasUI.Name) != null)
                    {
                        UIManager.instance.HidePanel(PetAtlasUI.Name, true);
                    }

                    if (UIManager.instance.GetPanel(PetChooseUI.Name) != null)
                    {
                        UIManager.instance.HidePanel(PetChooseUI.Name, true);
                    }
                    LTUIInterface.instance.GotoGameScene();
                    break;

                case GameModel.LevelModel:
                    ModelLevel_Gamelevel.Show(false);
                    LTUIInterface.instance.OpenQhDiscountPage(4);
                    break;

                case GameModel.活动:
                    UIActivityVSPanel.Show();
                    break;
            }
        }
        else
        {
            // Under the operator SDK an unowned role snaps the view back to role 100 and shows a
            // tip instead of starting.
            if (AldeniaManager.instance.aldeniaSDK.isOperators())
            {
                SetChoiceRole(100);
                UpdateEquipSprite(true);
                UIManager.instance.showAlertTip("当前人物尚未购买！");
            }
            else
            {
                if (PaymentManager.instance.IsNeedShowChargeGiftUI(false) && DataController.instance.IsSpecialControl())
                {
                    PayConfigItem roleAttrPayConfig = PayConfigManager.getPayConfig(roleAttr.unlockPayConfigId);
                    // haveMoney is true when either the coin or the diamond balance covers its
                    // positive price. Then the lock view opens so the role can be bought;
                    // otherwise payment starts directly.
                    bool haveMoney = false;
                    if (roleAttrPayConfig.priceInCoin > 0)
                    {
                        Item iconiItem = ItemManager.instance.GetItem((int)ItemID.Coin);
                        if (iconiItem.Count >= roleAttrPayConfig.priceInCoin)
                        {
                            haveMoney = true;
                        }
                    }

                    if (roleAttrPayConfig.priceInDiamond > 0)
                    {
                        Item iconiItem = ItemManager.instance.GetItem((int)ItemID.Diamond);
                        if (iconiItem.Count >= roleAttrPayConfig.priceInDiamond)
                        {
                            haveMoney = true;
                        }
                    }

                    if (roleAttrPayConfig.priceInFragment > 0)
                    {
                        Debug.LogError("这里没有碎片逻辑");
                    }

                    if (haveMoney)
                    {
                        LockRoleViewUI.Show(mRole.itemId, EnterLockRoleRrom.level);
                    }
                    else
                    {
                        // A failed payment still starts the game, with the stored role through
                        // StartGameDontChangeRole.
                        PayTools.BuyItem(mRole.itemId, roleAttr.unlockPayConfigId, 1, PayPos.RolesUI, delegate(bool result)
                        {
                            if (!result)
                            {
                                StartGameDontChangeRole();
                            }
                        });
                    }
                }
                else
                {
                    LockRoleViewUI.Show(mRole.itemId, EnterLockRoleRrom.level);
                }
            }
        }
    }

    private void SetInnerGameInfo()
    {
    }

    public void BuyGoodsInStore()
    {
        hideSignIn();
        UIManager.instance.ShowPanel(StoreUI.Name);
    }

    public void OnRide()
    {
        // Sends LookRide to the scene object, stores the shown role, and swaps this panel for the
        // ride panel.
        GameObject.Find("Start").SendMessage("LookRide");
        LTUIInterface.instance.SelectRole(this.curRoleId);
        UIManager.instance.HidePanel(Name);

        UIManager.instance.ShowPanel(RideChoosePanel.Name);
    }

    public void BackFromeRide()
    {
        // Reverses OnRide: it moves the camera back, closes the ride panel and reopens this one.
        GameObject.Find("Start").SendMessage("LookXiaoxinFromRide");
        UIManager.instance.HidePanel(RideChoosePanel.Name);

        UIManager.instance.ShowPanel(Name);
    }

    public void LookOnPet()
    {
        hideSignIn();
        // Stores the shown role and hides this panel after telling the scene object to look at the
        // pet.
        GameObject.Find("Start").SendMessage("LookOnPet");
        LTUIInterface.instance.SelectRole(this.curRoleId);
        UIManager.instance.HidePanel(Name);
    }

    public void BackFromPet()
    {
        GameObject.Find("Start").SendMessage("LookXiaoxinFromPet");
    }

    public void OnRoleUpgradeEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        int itemId = (int)e.itemId;
        // Only an upgrade of the shown role refreshes the view.
        if (itemId == mRole.itemId)
        {
            UpdateRoleAttr();
            UpdateModel();
            UpdateFightValue();
        }
    }

    public void OnRoleUnlockEvent(object sender, GameEvent evt)
    {
        ItemCountChangeEvent e = (ItemCountChangeEvent)evt;
        ItemID itemId = e.itemId;
        // Gift icons are rebuilt for any item change. After that only the first matching case
        // runs: the shown role, currency, fragments, another role, or a role weapon.
        Item item = ItemManager.instance.GetItem(itemId);
        RefreshGift();
        if ((int)itemId == mRole.itemId)
        {
            UpdateRoleAttr();
            UpdateModel();
            ShowTask();
            UIManager.instance.HidePanel(LockRoleAlertView.Name, true);
        }
        else if (itemId == ItemID.Coin || itemId == ItemID.Diamond)
        {
            RefreshCurrency();
        }
        else if (item.tag == "fragment")
        {
            // A fragment count change can alter the "owned/needed" figure in the price area.
            UpdatePayInfo();
        }
        else if (item.tag == "role")
        {
            UpdateRoleAttr();
            UpdateModel();
            ShowTask();
        }
        else if (item.tag == "roleWeapon")
        {
            //武器解冻直接解冻对应的人
            int roleId = item.itemId - 300 + 100;
            if (roleId == curRoleId)
            {
                SetChoiceRole(this.curRoleId);
                UpdateEquipSprite(true);
            }
        }
    }

    #region  // 装备、武器、宠物按钮事件

    public void OpenEquipmentUI()
    {
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择页面", "打开装备界面按钮", "");
        MusicManager.instance.PlayBtnClick();
        // Opens the equipment panel on the shown role's equipment and reports page 3 to
        // LTUIInterface.
        EquipmentUI.Show(EquipmentManager.instance.GetEquipidByRole(curRoleId), 0, EquipmentUI.EnterEquipType.normal);
        LTUIInterface.instance.UIOpenPageId(3);
        LTUIInterface.instance.OpenQhDiscountPage(3);
    }

    public void OpenWeaponUI()
    {
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择页面", "打开炮台界面按钮", "");

        // WeaponUI.Show takes no id: it shows the weapon stages of the role at ChallengeManager.SelectRoleIndex.
        ChallengeManager.SelectRoleIndex = RoleManager.instance.GetRoleAttrsByItemID(curRoleId).showIndex;
        WeaponUI.Show();
        LTUIInterface.instance.UIOpenPageId(2);
        LTUIInterface.instance.OpenQhDiscountPage(2);
    }

    public void OpenPetUI()
    {
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择页面", "打开宠物界面按钮", "");

        // On the listed channels the pet panel always opens on pet 31. Elsewhere it opens on 31 if
        // that pet isn't owned, or else on a random id from 31 to 30 + pet count; with five pets
        // that is 31 to 35.
        bool flag = false;
        switch (GameDataManager.getCurrentChannel())
        {
            case GameChannel.Channel_HW_Join_WW:
            case GameChannel.Channel_TXWYB_XMB:
            case GameChannel.Channel_MMDMMAX_YZ:
            case GameChannel.Channel_XM_haowan_9163:
            case GameChannel.Channel_XM_DK:
            case GameChannel.Channel_HW_Join_YZ:
                flag = true;
                break;
        }
        int petId = 31;
        if (flag == true)
        {
            PetChooseUI.Show(petId);
        }
        else
        {
            if (ItemManager.instance.GetItem(petId).Count <= 0)
            {
                PetChooseUI.Show(petId);
            }
            else
            {
                PetChooseUI.Show(UnityEngine.Random.Range(petId, petId + PetManager.SharedPetManager().GetPetCount()));
            }
        }
    }

    public void OpenRoleWeaponPanel()
    {
        hideSignIn();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择页面", "打开武器界面按钮", "");

        // Opens the weapon panel on the shown role's weapon, e.g. role 104 opens weapon 304.
        int weaponId = curRoleId - 100 + 300;
        UIRoleWeaponPanel.Show(weaponId, EnterRoleWeapon.RolePanel);
    }

    /// <summary>
    /// 打开宠物礼包界面
    /// </summary>
    public void ShowPetGif()
    {
        // Closes sign-in, then opens the pet gift panel with 1000.
        hideSignIn();
        PetGifPanel.Show(1000);
    }

    /// <summary>
    /// 打开武器礼包界面
    /// </summary>
    public void ShowWeaponGif()
    {
        // Closes sign-in, then opens the weapon gift panel with 1000.
        hideSignIn();
        UIWeaponGiftPanel.Show(1000);
    }

    #endregion

    #region 打怪兽相关
    public void ShowKillBeastPanel()
    {
        hideSignIn();
        // Opening the panel while the guide finger is up also turns the guide off for good through
        // ShowEnterTips.
        if (TipsFinger.activeSelf)
        {
            TipsFinger.SetActive(false);
            KillBeastManager.instance.ShowEnterTips = false;
        }
        AldeniaManager.instance.logSender.SendPageLog(false, "人物选择界面", "打怪兽按钮", "");
        UIKillBeastPanel.Show(0);
    }
    #endregion

    #region 
    private void hideSignIn()
    {
        // Hides the sign-in panel only when UIManager reports it open.
        if (UIManager.instance.GetPanel(UISignInPanel.Name))
        {
            UISignInPanel.Hide();
        }

    }
    #endregion

    #region 
    void showEndlessTips()
    {
        // The callback shows the finger only on a true result, but it always clears
        // EndlessTipsFlag, so the notice appears at most once.
        CallBack_Void_B callback = delegate(bool result)
        {
            if (result)
            {
                EndlessFinger.SetActive(true);
            }

            EndlessManager.instance.EndlessTipsFlag = false;
        };

        EndlessFinger.SetActive(false);

        // The notice is offered only when the last level index is exactly 6 and the guide flag is
        // still set.
        if (ModelLevelManager.instance
                        .lastLevelIndex() == 6)
        {

            //是否引导过
            if (EndlessManager.instance.EndlessTipsFlag)
            {
                UIEndlessNoticePanel.Show(callback);
            }
        }

    }
    #endregion
    void CheckIosHandle()
    {
        // On iOS the pet and weapon gifts and the red packet are hidden and the iOS video button
        // shown. On Android or in the editor a pet or weapon gift may be shown, with the video
        // button only when video ads are open. Other platforms are left unchanged.
        if (DataController.IsIos)
        {
            petGif.SetActive(false);
            weaponGif.SetActive(false);
            objIosVideoBtn.SetActive(true);
            objAndroidVideoBtn.SetActive(false);
            objRedPaper.SetActive(false);
        }
        else if (Application.platform == RuntimePlatform.Android || Application.isEditor)
        {
            PushPetOrWeapon();
            if (GMGSDKAssist.isAds_VideoOpen())
            {
                objIosVideoBtn.SetActive(false);
                objAndroidVideoBtn.SetActive(true);
            }
            else
            {
                objIosVideoBtn.SetActive(false);
                objAndroidVideoBtn.SetActive(false);
            }
        }
    }

    void PushPetOrWeapon()
    {
        // When pets and an unbought weapon gift are both available, a roll of 0 to 99 below 50
        // shows the pet gift and otherwise the weapon gift. Else whichever one still applies is
        // shown, pet first.
        if (!PetManager.SharedPetManager().IsAllPetGot() && !RoleWeaponManager.instance.IsAllWeaponGot() && !RoleWeaponManager.instance.IsWeaponGiftHasBuy())
        {
            int item = UnityEngine.Random.Range(0, 100);
            if (item < 50)
            {
                petGifCurve.ResetToBeginning();
                petGif.SetActive(true);
            }
            else
            {
                weaponGifCurve.ResetToBeginning();
                weaponGif.SetActive(true);
            }
        }
        else
        {
            if (!PetManager.SharedPetManager().IsAllPetGot())
            {
                petGifCurve.ResetToBeginning();
                petGif.SetActive(true);
            }
            else if (!RoleWeaponManager.instance.IsAllWeaponGot() && !RoleWeaponManager.instance.IsWeaponGiftHasBuy())
            {
                weaponGifCurve.ResetToBeginning();
                weaponGif.SetActive(true);
            }
        }
    }

    //IOS视频按钮
    public GameObject objIosVideoBtn;
    //android视频按钮
    public GameObject objAndroidVideoBtn;
    //红包按钮
    public GameObject objRedPaper;
    //打开iOS视频
    public void OnClickIosVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "iOS视频按钮", "");
        // Plays the role-select video type with 1 as its second argument, after logging the click.
        IosFreeVideoManager.PlayVideo(IosVideoType.选人界面, 1);
    }

    //打开android视频
    public void OnClickAndroidVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "android视频按钮", "");
        // Plays the Android video with -2 and 1, after logging the click.
        GMGSDKAssist.AndroidPlayVideo(-2, 1);
    }

    [HowinInspectorLabel("奖励钻石")]
    public int moreGameRewardDiamond = 10;
    /// <summary>
    /// Caps automatic promotion popups per day: a stored count above this value stops them.
    /// </summary>
    [HowinInspectorLabel("内推自动展示次数")]
    public int autoSdkMoreGameCount = 3;
    /// <summary>
    /// Player-pref keys holding the last auto-popup date and that day's popup count.
    /// </summary>
    private string KEY_SDK_MORE_GAME_TIME = "SDKMoreGameT";
    private string KEY_SDK_MORE_GAME_COUNT = "SDKMoreGameC";
    public GameObject PushMoreGameBtn;
    public GameObject PushConfirmPanel;
    void InitPushMoreGameBtn(bool showCard)
    {
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            Debug.LogError("33");
        }
        if (!AldeniaManager.instance.aldeniaSDK.hasSDKPromotionData())
        {
            Debug.LogError("4444");
        }
        // The more-game button shows only when there is internet and the SDK has promotion data;
        // without both, nothing else happens.
        if (!PaymentManager.instance.paymentSdk.isHaveInternet || !AldeniaManager.instance.aldeniaSDK.hasSDKPromotionData())
        {
            Debug.LogError("111111");
            PushMoreGameBtn.SetActive(false);
        }
        else
        {
            Debug.LogError("2222222");
            PushMoreGameBtn.SetActive(true);
            // Callers pass false to refresh the button without a chance of auto-opening the
            // dialog.
            if (!showCard)
            {
                return;
            }
            DateTime tm = DateTime.Now;
            // Builds the date key without zero padding; the default "1970-1-1" always differs from
            // today, so the first run counts as a new day.
            string today = tm.Year + "-" + tm.Month + "-" + tm.Day;
            string time = PlayerUtils.GetString(KEY_SDK_MORE_GAME_TIME, "1970-1-1");
            int count = PlayerUtils.GetInt(KEY_SDK_MORE_GAME_COUNT, 0);
            
            // The first check of a new day always auto-opens and stores a count of 1. Later checks
            // open on a 30% roll while the stored count is at most the cap, raising it each time;
            // with a cap of 3 that allows up to four automatic popups a day.
            if (time != today)
            {
                count = 0;
                PlayerUtils.Save(KEY_SDK_MORE_GAME_TIME, today);
                PlayerUtils.Save(KEY_SDK_MORE_GAME_COUNT, 1);
            }
            else
            {
                if (count > autoSdkMoreGameCount)
                {
                    return;
                }
                int jisuan = UnityEngine.Random.Range(0, 100);
                if (jisuan < 30)
                {
                    PlayerUtils.Save(KEY_SDK_MORE_GAME_COUNT, count+1);
                }
                else
                {
                    return;
                }
            }
            OnClickSDKMoreGame();
        }
    }

    public void OnClickSDKMoreGame()
    {
        HowinLog.Log("推送");
        // A true result from the dialog places a copy of the confirm panel beside this panel, at
        // its parent's origin and unit scale. The button is then refreshed with false so the
        // callback can't open the dialog again.
        AldeniaManager.instance.aldeniaSDK.showSDKPromotionDialog(new Action<bool>(delegate(bool bln)
        {
            HowinLog.Log("推送回调", bln);
            if (bln)
            {
                GameObject obj = (GameObject)Instantiate(PushConfirmPanel);
                obj.SetActive(true);
                obj.transform.parent = this.transform.parent;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
            }
            InitPushMoreGameBtn(false);
        }));
    }
}
