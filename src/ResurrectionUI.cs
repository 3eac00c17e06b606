/*
 * Runs the death screen at the end of a run. Show opens the panel above the top panel, then
 * Refresh fills in the score, reward or rank progress, guide state and price, and CheckIosHandle
 * picks which revive buttons appear by platform and ad availability. Each revive path (guide,
 * diamonds, paid purchase, reward video) calls mInf.SurrectionPlayer and hides the panel by the
 * name from GetPanelName. Declining goes through OnClose, which may open ResurrenctionGiftPanel
 * first, and then ClosePanelLogic, which routes to the result, rank-change and versus screens. On
 * the VIVO channel a native ad is laid over PushImageADS and hidden before other dialogs open and
 * when the panel is disabled.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ResurrectionUI : IptvPanel
{
    private static System.Action<bool> ev;
    /// <summary>
    /// Payment config ID passed to m_Price for the normal, non-guide price display.
    /// </summary>
    private const int m_DiamondPayCfgID = 87;
    private const int m_MoneyPayCfgID = 86;
    public static ResurrectionUI instance;
    public Text textScore;
    public GameObject objRewardTexts;
    public Text textRewardName;
    public Text textRewardDistance;
    public GameObject objRankScoreTexts;
    public Text textRankScoreText;
    public Text textScoreText;
    public Image imgReward;
    public Sprite m_RankSp;
    public GameObject objRankTexts;
    public Text textRankText;
    public GameObject objRankChampion;
    public GameObject objPetEgg;
    public Sprite m_GoldBox;
    public PayPriceHelper m_Price;
    public GameObject objBackUp;
    public DG.Tweening.DOTweenAnimation[] dotweenAnimations;
    /// <summary>
    /// Current run distance floored to whole units; cached by Refresh and subtracted from award
    /// distances in RefreshReward.
    /// </summary>
    private int m_Distance;
    public RectTransform PushImageADS;
    public Color PushImageBgColor;
    public GameObject objUpgradeBtn;
    public GameObject objContinueBtn;
    public GameObject objFreeVideoBtn;
    [HowinInspectorLabel("安卓下复活按钮位置")]
    public Vector3 m_ContinueBtnPosAdr;
    [HowinInspectorLabel("iOS下复活按钮位置")]
    public Vector3 m_ContinueBtnPosIos;
    public GameObject objGuideMode;
    public GameObject objGuideMask;
    public GameObject objGuideUpgrade;
    public GameObject objGuideFinger;
    public GameObject objGuideContinueFinger;
    public GameObject objAndroidVideoBtn;
    public GameObject GMGVideoBtn;
    /// <summary>
    /// Static, so it keeps its value across panel openings. At 0, ClosePanelLogic compares against
    /// the player's own challenge rank; otherwise it holds the last rank that triggered
    /// RankChangeUI.
    /// </summary>
    public static int compareRank = 0;

    /// <summary>
    /// Recomputed by CheckIsGuide on every Refresh. While true, the continue button revives for
    /// free and the price uses config 0.
    /// </summary>
    public bool Is_Guide = false;

    private void Awake()
    {
        // Show and ResurrenctionGiftPanel reach the panel through this static, so it refers to the
        // most recently awakened instance.
        instance = this;
    }

    public static void Show()
    {
        // Z is set 500 above the current top panel so the death screen covers the game UI; Refresh
        // and CheckIosHandle then run on the instance assigned in Awake.
        GameHelper.ShowPanelCustom(UIManager.instance, GetPanelName(), UIManager.instance.GetTopPanelZ() + 500);
        instance.Refresh();
        instance.CheckIosHandle();
    }

    private static string GetPanelName()
    {
        // Showing and every hide call must use the same name, so the VIVO prefab variant is chosen
        // here in one place.
        var uiName = "currentUI/ResurrectionUI";
        if (AldeniaManager.instance.aldeniaSDK.IsVIVOChannel)
        {
            uiName = "currentUI/ResurrectionUIvivo";
        }
        else
        {
            uiName = "currentUI/ResurrectionUI";
        }
        return uiName;
    }

    /// <summary>Redraws the open panel (rewards, price, push ad) after a purchase elsewhere.</summary>
    public void RefreshPush()
    {
        if (gameObject.activeInHierarchy)
        {
            Refresh();
        }
    }

    private void Refresh()
    {
        // Cached before RefreshReward, which subtracts it from award distances.
        m_Distance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());

        textScore.text = AdditionManager.instance.ScoreTotalCalculation().ToString();
        LocalRankManager.instance.saveDistance();

        RefreshReward();

        // Must come before the price branch below, which reads the Is_Guide value this sets.
        CheckIsGuide();

        RefreshAnimation();

        if (Is_Guide)
        {
            // The guide price uses config 0, and m_Price's active state is left as it was.
            m_Price.SetPrice(0);
        }
        else
        {
            m_Price.gameObject.SetActive(true);
            m_Price.SetPrice(m_DiamondPayCfgID);
        }

        if (AldeniaManager.instance.aldeniaSDK.IsVIVOChannel)
        {
            Debug.LogError("原生广告pushpush  Screen.width:" + Screen.width + "Screen.height:" + Screen.height);
            // The ad is laid over PushImageADS; position 10 and a null callback go straight to the
            // SDK.
            ShowNativeHorizontalCenter(10, this.PushImageADS, null, PushImageBgColor);
        }
    }

    public static void ShowNativeHorizontalCenter(int pos, RectTransform rectTransform, System.Action<bool> callback, Color bgColor)
    {
        if (rectTransform && (bool)rectTransform)
        {
            GameObject sence = GameObject.Find("Canvas");
            Vector2 resolution = sence.GetComponent<CanvasScaler>().referenceResolution;
            Debug.LogError("resolution.x=" + resolution.x + " resolution.y=" + resolution.y);
            Bounds bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(sence.transform, rectTransform);
            Debug.LogError("bounds.size.x=" + bounds.size.x + " bounds.size.y=" + bounds.size.y);
            Debug.LogError("bounds.extents.x=" + bounds.extents.x + " bounds.extents.y=" + bounds.extents.y);

            // center minus extents is the rect's bottom edge measured from the canvas centre, and
            // adding half the reference height re-bases it on the canvas bottom. Example:
            // reference height 1920, center.y -700, extents.y 100 gives start = -800 + 960 = 160.
            // On a 2400-pixel screen, bottom = 160*2400/1920 = 200 and height = 200*2400/1920 =
            // 250 pixels.
            var start = bounds.center.y - bounds.extents.y + resolution.y * 0.5f;
            var bottom = (int)(start * Screen.height / resolution.y);
            var height = (int)(bounds.size.y * Screen.height / resolution.y);
            // Packs the colour as ARGB with 8 bits per channel. Alpha 0.5 gives 127<<24; alpha 1
            // gives 255<<24, which sets the sign bit, so the int is negative while the bits still
            // read 0xFF plus RGB.
            var color = ((int)(bgColor.a * 255) << 24) + ((int)(bgColor.r * 255) << 16) + ((int)(bgColor.g * 255) << 8) + ((int)(bgColor.b * 255));

            Debug.LogError("bottom=" + bottom + " height=" + height);

            GMGSDK.ShowNativeHorizontalCenter(pos, bottom, height, callback, color);
        }
    }

    private void RefreshAnimation()
    {
        if (dotweenAnimations != null && dotweenAnimations.Length > 0)
        {
            for (int i = 0; i < dotweenAnimations.Length; i++)
            {
                // Rewinding before playing restarts each tween from its first frame, so the
                // animation replays on every refresh instead of staying at its end state.
                dotweenAnimations[i].DORewind();
                dotweenAnimations[i].DOPlay();
            }
        }
    }

    private void RefreshReward()
    {
        // Every optional block is hidden first so only the one chosen below stays visible. The
        // reward image is re-enabled because the pet case hides it.
        objRewardTexts.SetActive(false);
        objRankTexts.SetActive(false);
        objRankScoreTexts.SetActive(false);
        objRankChampion.SetActive(false);
        objPetEgg.SetActive(false);
        objBackUp.SetActive(false);
        imgReward.gameObject.SetActive(true);

        Item item = null;

        // When GameUI.instnce is null, all reward blocks stay hidden.
        if (GameUI.instnce != null)
        {
            if (GameUI.instnce.m_RunAwardType == RunAwardType.排行)
            {
                ImageUtil.SetSprite(imgReward, m_RankSp.name);
                int score = AdditionManager.instance.ScoreTotalCalculation();
                // Rank award: with no new local high score or no internet, the percentage comes
                // from locally saved beat data. Otherwise objBackUp shows while the SDK fetches
                // the beat rate, and onGotBeatOver fills in the rank texts.
                if (!LocalRankManager.instance.isHighScore(score) || !PaymentManager.instance.paymentSdk.isHaveInternet)
                {
                    objRankTexts.SetActive(true);
                    textRankText.text = Mathf.FloorToInt(getBeatInfo(score)) + "%";
                }
                else if (PaymentManager.instance.paymentSdk.isHaveInternet)
                {
                    Debug.LogError("do score rank");
                    objBackUp.SetActive(true);
                    Debug.LogError("Score is " + score);
                    AldeniaManager.instance.aldeniaSDK.GetPlayerBeatRat(score, onGotBeatOver);
                }
                else if (LocalRankManager.instance.isHighScore(score))
                {
                    objBackUp.SetActive(true);
                }
            }
            else
            {
                // Every other award type shows a name and the distance still to run; the number
                // goes negative once the run is past the award distance.
                objRewardTexts.SetActive(true);
                switch (GameUI.instnce.m_RunAwardType)
                {
                    case RunAwardType.宠物:
                        objPetEgg.SetActive(true);
                        imgReward.gameObject.SetActive(false);
                        item = ItemManager.instance.GetItem(31);
                        textRewardName.text = item.name;
                        // The pet award uses a fixed target of 2800 instead of m_RunAwardDistance;
                        // for example, at distance 1950 the text reads 850.
                        textRewardDistance.text = ((int)2800 - m_Distance).ToString();
                        break;
                    case RunAwardType.宝箱:
                        ImageUtil.SetSprite(imgReward, m_GoldBox.name);
                        textRewardName.text = "宝箱";
                        textRewardDistance.text = (GameUI.instnce.m_RunAwardDistance - m_Distance).ToString();
                        break;
                    case RunAwardType.蜂蜜:
                        item = ItemManager.instance.GetItem(10);
                        textRewardName.text = item.name;
                        ImageUtil.SetSprite(imgReward, item.spriteName);
                        textRewardDistance.text = (GameUI.instnce.m_RunAwardDistance - m_Distance).ToString();
                        break;
                    case RunAwardType.苹果:
                        item = ItemManager.instance.GetItem(9);
                        textRewardName.text = item.name;
                        ImageUtil.SetSprite(imgReward, item.spriteName);
                        textRewardDistance.text = (GameUI.instnce.m_RunAwardDistance - m_Distance).ToString();
                        break;
                    case RunAwardType.开场飞行:
                        item = ItemManager.instance.GetItem(8);
                        textRewardName.text = item.name;
                        ImageUtil.SetSprite(imgReward, item.spriteName);
                        textRewardDistance.text = (GameUI.instnce.m_RunAwardDistance - m_Distance).ToString();
                        break;
                    case RunAwardType.吸铁石:
                        item = ItemManager.instance.GetItem(20);
                        textRewardName.text = item.name;
                        ImageUtil.SetSprite(imgReward, item.spriteName);
                        textRewardDistance.text = (GameUI.instnce.m_RunAwardDistance - m_Distance).ToString();
                        break;
                    case RunAwardType.护盾:
                        item = ItemManager.instance.GetItem(3);
                        textRewardName.text = item.name;
                        ImageUtil.SetSprite(imgReward, item.spriteName);
                        textRewardDistance.text = (GameUI.instnce.m_RunAwardDistance - m_Distance).ToString();
                        break;
                    case RunAwardType.金币:
                        item = ItemManager.instance.GetItem(2);
                        textRewardName.text = item.name;
                        ImageUtil.SetSprite(imgReward, item.spriteName);
                        textRewardDistance.text = (GameUI.instnce.m_RunAwardDistance - m_Distance).ToString();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Estimates the percentage of players beaten from the percent p and remaining score L saved by
    /// setBeatInfo, taking L/p as score per percent. With p = 50 and L = 30000, a score of 12000
    /// gives 12000/600 = 20. Until values are saved, p is drawn from 30–94 and L from 20000–39999
    /// on each call. The result is clamped to 1..100; a saved p of 0 with a positive L makes the
    /// divisor infinite, so the result drops to 1.
    /// </summary>
    public float getBeatInfo(int score)
    {
        float[] scoreInfo = new float[2] { PlayerUtils.GetInt("beat_percent", UnityEngine.Random.Range(30, 95)), PlayerUtils.GetInt("beat_leaveScore", UnityEngine.Random.Range(20000, 40000)) };
        var sunOfPlayer = (scoreInfo[1] / scoreInfo[0]);
        var playerBeat = Mathf.Min(100, Mathf.Max(1, (score / sunOfPlayer)));
        return playerBeat;
    }

    public void onGotBeatOver(string info)
    {
        Debug.LogError("do score rank + inof = " + info);
        // Empty input, or input without an underscore, keeps objBackUp visible instead of showing
        // rank texts.
        if (info != null && info.Length > 0)
        {
            info = info.Replace("\"", "");
            // The quote-stripped text is split on underscore: part 0 is the percentage shown as-is
            // (for example 85%), part 1 a score gap shown beside it. Later parts are ignored.
            String[] beatInfo = info.Split("_"[0]);
            int getPercent;

            if (beatInfo.Length > 1)
            {
                objBackUp.SetActive(false);
                // A gap above 0 shows the score texts; 0 or less shows the champion block. Both
                // parts must be numeric apart from the percent sign.
                if (int.Parse(beatInfo[1]) > 0)
                {
                    objRankScoreTexts.SetActive(true);
                }
                else
                {
                    objRankChampion.SetActive(true);
                }
                textRankScoreText.text = beatInfo[0];
                textScoreText.text = beatInfo[1];
                // The percentage is rounded and saved with the gap, so getBeatInfo can estimate
                // later results from them.
                getPercent = (int)Mathf.Round(float.Parse(beatInfo[0].Replace("%", "")));
                setBeatInfo(getPercent, int.Parse(beatInfo[1]));
            }
            else
            {
                objBackUp.SetActive(true);
            }
        }
        else
        {
            objBackUp.SetActive(true);
        }
    }

    private void setBeatInfo(int percent, int leaveScore)
    {
        PlayerUtils.Save("beat_percent", percent);
        PlayerUtils.Save("beat_leaveScore", leaveScore);
    }

    public void OnClickContinue()
    {
        MusicManager.instance.PlayButtonClick();

        AldeniaManager.instance.logSender.SendPageLog(false, "死亡复活界面", "复活按钮", "");

        // Pay intent is recorded on every click, before it is known which revive path runs.
        LogSender.SaveIntentPayInfo(PayReason.ResurrectionReward, 800, 1, -1, PayPos.ResurrectionUI, "");

        // A guide revive is free and clears Is_Guide.
        if (Is_Guide)
        {
            BearUIManager.getInstance().mInf.SurrectionPlayer();
            GameHelper.HidePanelCustom(UIManager.instance, GetPanelName());
            Is_Guide = false;
        }
        else
        {
            // Spends 10 of item 1; only a true return from UseItem revives here.
            if (ItemManager.instance.UseItem(1, 10))
            {
                BearUIManager.getInstance().mInf.SurrectionPlayer();
                GameHelper.HidePanelCustom(UIManager.instance, GetPanelName());
            }
            else
            {
                if (AldeniaManager.instance.aldeniaSDK.IsVIVOChannel)
                {
                    // The native ad is hidden so it does not sit over the dialog; declining the
                    // offer shows it again.
                    GMGSDK.HideNative();
                }
                GameHelper.ShowDialogPanel(UIManager.instance, "钻石不足，是否花费2元购买死亡复活和10钻石？",
                    (_result) =>
                    {
                        if (_result)
                        {
                            // Payment config 20. OnPayMoneyResult revives and grants 10 of item 1
                            // on success, and re-shows the ad on failure.
                            PaymentManager.instance.StartPayment(20, -1, OnPayMoneyResult);
                        }
                        else
                        {
                            ShowNativeHorizontalCenter(10, this.PushImageADS, null, PushImageBgColor);
                        }
                    }
                );
            }
        }
    }

    private void OnPayMoneyResult(bool _result, int _param1, int _param2)
    {
        if (_result)
        {
            BearUIManager.getInstance().mInf.SurrectionPlayer();
            GameHelper.HidePanelCustom(UIManager.instance, GetPanelName());
            ItemManager.instance.AddItem(1, 10);
        }
        else
        {
            ShowNativeHorizontalCenter(10, this.PushImageADS, null, PushImageBgColor);
        }

    }

    public void OnClose()
    {
        // OnClose clears the guide flag that OnClickUpgrade leaves set.
        if (Is_Guide)
        {
            Is_Guide = false;
        }
        MusicManager.instance.PlayButtonClick();
        // This panel is not hidden here. When the gift panel opens, it stays underneath, and the
        // gift panel's success or close handler finishes the flow; otherwise ClosePanelLogic runs
        // at once.
        if (DataController.IsIos)
        {
            // On iOS the gift is offered while CurrentResurrectionGiftCount is below 3; the gift
            // panel raises that count after a successful video.
            if (CommonDefine.CurrentResurrectionGiftCount < 3)
            {
                ResurrenctionGiftPanel.Show();
            }
            else
            {
                ClosePanelLogic();
            }
        }
        else
        {
            if (GMGSDKAssist.isAdsOpen(AdID.暂未开发青少年大礼包))
            {
                // Elsewhere the gift needs its ad enabled, no gift used yet, and isAlreadyRelive
                // still false.
                if (CommonDefine.CurrentResurrectionGiftCount < 1 && !DataController.isAlreadyRelive)
                {
                    ResurrenctionGiftPanel.Show();
                }
                else
                {
                    ClosePanelLogic();
                }
            }
            else
            {
                ClosePanelLogic();
            }
        }
    }

    public override void OnDisable()
    {
        // Whatever disables the panel, the VIVO native ad is hidden with it.
        if (AldeniaManager.instance.aldeniaSDK.IsVIVOChannel)
        {
            GMGSDK.HideNative();
        }
    }
    public void ClosePanelLogic()
    {
        // Also reached from ResurrenctionGiftPanel.OnCloseClick. The panel hides first, then the
        // next screen opens.
        GameHelper.HidePanelCustom(UIManager.instance, GetPanelName());
        // Competition runs go to their own result screen; every other branch below opens ResultUI.
        if (CompetitionUI.Is_JoinCompetition)
        {
            CompetitionResultUI.Show();
        }
        else
        {
            if (300 <= Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()))
            {
                if (DataController.instance.Show_Egg_Lottery_Red_Card)
                {
                    ResultUI.Show();
                }
                else
                {
                    ResultUI.Show();
                }
            }
            else
            {
                ResultUI.Show();
            }
        }
        if (ChallengeManager.instance.m_ChallengeType == ChallengeType.黄金VIP场 || ChallengeManager.instance.m_ChallengeType == ChallengeType.全民抢金币)
        {
            // Needs more than two ranked users and a passed target. With own rank 5 and target
            // rank 3, 3 < 5, so compareRank becomes 3 and RankChangeUI shows; a later target
            // ranked 3 no longer triggers it.
            if (ChallengeManager.instance.rankChallengeUsersInfo.Length > 2 && GameUI.instnce.prePassTarget != null)
            {
                if (GameUI.instnce.prePassTarget.rank < (compareRank != 0 ? compareRank : ChallengeManager.instance.mChallengeUserInfo.rank))
                {
                    compareRank = GameUI.instnce.prePassTarget.rank;
                    RankChangeUI.Show();
                }
            }
        }
        if (ChallengeManager.instance.IsSinglePK())
        {
            int score = AdditionManager.instance.ScoreTotalCalculation();
            // Only a strictly higher score wins; a tie counts as not winning.
            if (score > ChallengeManager.instance.singleEnemyPKInfo.score)
            {
                ChallengeManager.instance.vsUIState = VSState.Win;
            }
            else
            {
                // When the virtual enemy's score equals the PK opponent's, the result is a loss.
                // Otherwise Random.Range(1, 11) yields 1..10 and only 1 is below 2, so a draw
                // comes up one time in ten.
                if (ChallengeManager.instance.virtualEnemyScore == ChallengeManager.instance.singleEnemyPKInfo.score)
                {
                    ChallengeManager.instance.vsUIState = VSState.Lose;
                }
                else ChallengeManager.instance.vsUIState = UnityEngine.Random.Range(1, 11) < 2 ? VSState.Draw : VSState.Lose;
            }
            VSUI.Show();
        }
    }

    private void ShowScoreCountUI(bool b)
    {
        ResultUI.Show();
    }

    public void OnClickUpgrade()
    {
        MusicManager.instance.PlayButtonClick();
        if (AldeniaManager.instance.aldeniaSDK.IsVIVOChannel)
        {
            GMGSDK.HideNative();
        }

        AldeniaManager.instance.logSender.SendPageLog(false, "死亡复活界面", "升级按钮", "");

        // The callback restores the native ad when the upgrade screen reports back.
        RoleUpgradeUI.Show(RoleManager.instance.cur_RoleId, () =>
        {
            ShowNativeHorizontalCenter(10, this.PushImageADS, null, PushImageBgColor);
        });

        // The overlay is removed and UIGuideManager's flag cleared, so the next CheckIsGuide won't
        // enter the guide. Is_Guide itself stays true, so the continue button stays free until
        // pressed or the panel closes.
        if (Is_Guide)
        {
            objGuideMode.SetActive(false);
            UIGuideManager.instance.Is_GuideResurrection = false;
        }
    }

    private void CheckIosHandle()
    {
        // iOS offers only the free video button.
        if (DataController.IsIos)
        {
            objContinueBtn.SetActive(false);
            objFreeVideoBtn.SetActive(true);
            GMGVideoBtn.SetActive(false);
            objAndroidVideoBtn.SetActive(false);
        }
        else
        {
            objFreeVideoBtn.SetActive(false);
            if (AndroidFreeVideoManager.IsCanPlayVideo(AndroidVideoID.DieReliveVideo))
            {
                objAndroidVideoBtn.SetActive(true);
                objContinueBtn.SetActive(false);
            }
            else
            {
                objAndroidVideoBtn.SetActive(false);
                objContinueBtn.SetActive(true);
            }
            // This check decides objContinueBtn last. With the GMG revive video available (ads on,
            // FreeRelive below 3, no revive yet), that button replaces continue; otherwise
            // continue shows, even next to the Android video button enabled above.
            if (GMGSDKAssist.isAdsOpen(AdID.死亡复活视频) && PlayerUtils.GetInt("FreeRelive", 0) < 3 && !DataController.isAlreadyRelive)
            {
                GMGVideoBtn.SetActive(true);
                objContinueBtn.SetActive(false);
            }
            else
            {
                objContinueBtn.SetActive(true);
                GMGVideoBtn.SetActive(false);
            }
        }
    }

    public void OnClickPlayVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "复活界面", "iOS视频按钮", "");
            IosFreeVideoManager.PlayVideo(AdID.死亡复活视频,0,0,(result) =>
            {
            // Only a successful video revives; a failure leaves the panel open.
            if (result)
            {
                FreeVideoResult();
            }
        });
    }

    /// <summary>
    /// Shared video-revive path, also called by ResurrenctionGiftPanel after its video succeeds.
    /// </summary>
    public void FreeVideoResult()
    {
        BearUIManager.getInstance().mInf.SurrectionPlayer();
        GameHelper.HidePanelCustom(UIManager.instance, GetPanelName());
    }

    private void CheckIsGuide()
    {
        objGuideMode.SetActive(false);
        if (UIGuideManager.instance != null && UIGuideManager.UI_IsGuide && UIGuideManager.instance.Is_GuideResurrection)
        {
            if (RoleManager.instance.cur_RoleId == 100 && ItemManager.instance.GetItem(100).Level == 1)
            {
                Is_Guide = true;
                objGuideFinger.SetActive(true);
                objGuideMask.SetActive(true);
                objGuideUpgrade.SetActive(true);
                objGuideMode.SetActive(true);
                objGuideContinueFinger.SetActive(false);
            }
            else
            {
                Is_Guide = false;
                objGuideContinueFinger.SetActive(false);
            }
        }
        else
        {
            objGuideContinueFinger.SetActive(false);
            Is_Guide = false;
        }
    }

    public void ShowGuideContinueFinger()
    {
        if (Is_Guide)
        {
            objGuideContinueFinger.SetActive(true);
        }
        else
        {
            objGuideContinueFinger.SetActive(false);
        }
    }

    public void OnClickAndroidVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "复活界面", "小米视频按钮", "");
        AndroidFreeVideoManager.PlayVideo(AndroidVideoID.DieReliveVideo,(result)=> {
            if (result)
            {
                BearUIManager.getInstance().mInf.SurrectionPlayer();
                // Hides through UIManager.HidePanel with the same panel name the other paths use.
                UIManager.instance.HidePanel(GetPanelName());
            }
        });
    }

    public void OnclickGMGVideBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "复活界面", "GMG视频", "");
        GMGSDKAssist.AndroidPlayVideo(AdID.死亡复活视频, 0, 0, (result) =>
        {
            if (result)
            {
                // The revive is marked before hiding, then the stored FreeRelive count that
                // CheckIosHandle caps at 3 goes up by one.
                DataController.isAlreadyRelive = true;
                FreeVideoResult();
                PlayerUtils.Save("FreeRelive", PlayerUtils.GetInt("FreeRelive", 0) + 1);
            }
        });
    }
}
