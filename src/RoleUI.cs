/*
 * Drives the role-selection screen: it shows one role at a time, tracks the current role as a
 * zero-based index whose item ID is index + 100, and decides which buy, upgrade, trial, video and
 * event buttons appear for it. Show opens the panel and runs Refresh, which reloads the role's
 * item and attributes and redraws stars, blood icons, nodes and buttons. Item events re-enter
 * Refresh, and slider swipes or next/previous clicks start SwitchToRole, a coroutine that plays
 * walk-out, swaps the model, then plays walk-in and idle clips while Is_Lock blocks further input.
 * Starting a game checks ownership first, sends unowned roles through purchase dialogs, and only
 * then lets StartGame branch into challenge mode or a normal run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class RoleUI : IptvPanel
{
    /// <summary>
    /// Set in Awake. Show reads every field through this reference, so it relies on Awake having
    /// run on the panel that ShowPanelCustom displays.
    /// </summary>
    public static RoleUI instance;
    public Text textDescribe;
    public Transform transStarsFather;
    /// <summary>
    /// Horizontal shift per hidden star, used so the visible stars stay centred. With 5 star
    /// objects and 3 shown, the parent moves to x = (5 - 3) * 32 = 64.
    /// </summary>
    public float m_StarsFatherXAdd = 32.0f;
    /// <summary>
    /// Only the first starNum entries are activated; the rest are hidden.
    /// </summary>
    public GameObject[] m_Stars;
    /// <summary>
    /// Only the first entries, up to the role item's Level, are activated.
    /// </summary>
    public GameObject[] m_Bloods;
    public GameObject objBuyButton;
    public PayPriceHelper m_BuyPrice;
    public GameObject objUpgradeButton;
    public GameObject objMaxLevelBtn;

    public UISliderListener m_UISliderListener;
    public Transform transNodeFather;
    public GameObject objNodePrefab;
    /// <summary>
    /// Gap added to the prefab's width to get the spacing between node centres.
    /// </summary>
    public float m_NodeDistance = 10.0f;
    [HowinInspectorLabel("node点正常状态下图片")]
    public Sprite m_NodeNormal;
    [HowinInspectorLabel("node点选中状态下图片")]
    public Sprite m_NodeSelect;
    [HowinInspectorLabel("node点已购买状态下图片")]
    public Sprite m_NodeGot;
    public Text textExpLevel;
    public Image imgExpProgres;
    public GameObject objRoleGiftBtn;
    public GameObject objLightBear;
    public GameObject objWorldCupBtn;

    public GameObject objCUPayMonthlyBtn;
    public GameObject[] objCUPayImages;
    public GameObject objCMPayMonthlyBtn;
    public GameObject objPlantingTreeBtn;

    private DemoSceneManager m_DemoScene;
    /// <summary>
    /// One Image per role, built once in Awake; entry i belongs to item 100 + i.
    /// </summary>
    private List<Image> m_NodeList = new List<Image>();
    /// <summary>
    /// Zero-based role index. Every place that changes it also writes index + 100 to
    /// RoleManager.cur_RoleId, so the two stay in step.
    /// </summary>
    private int cur_RoleIndex = 0;
    private RoleAttr cur_RoleAttr;
    private Item cur_RoleItem;
    private GameObject m_RoleModel;
    /// <summary>
    /// Cached in Refresh and used for the wrap-around in next/previous.
    /// </summary>
    private int m_RoleCount;
    private RoleModelAnimationControl m_RoleModelControl;
    /// <summary>
    /// Set only by the world-cup and endless start paths in this class and never cleared here, so
    /// it keeps its last value until one of those paths sets it again.
    /// </summary>
    private GAME_TYPE m_currentModel;
    public GAME_TYPE CurrentModel { get { return m_currentModel; } }

    public Image PartyEntranceImage;
    public Sprite newyearEntranceSp;
    public Image[] BtnImage;
    public Sprite[] btnSprite;

    public GameObject breakScreen;
    public float showBreakScreenKeyFrame;
    [HowinInspectorLabel("角色出现阴影的关键帧")]
    public float[] roleWalkKeyframe;

    public GameObject objCompetitionMark;
    public Text textCompetitionTitle;

    public GameObject objWinterPartyBtn;

    public GameObject objFreeVideoBtn;
    public GameObject objDailyVideoBtn;    //单日免费视频，未领取30钻
    public GameObject objVipBtn;
    public GameObject objLotteryBtn;

    public GameObject GMGobjDailyVideoBtn;    //单日免费视频，未领取30钻
    public GameObject objOnTrialBtn;

    public GameObject objAndroidVideoBtn;
    public GameObject GMGVideoBtn;

    /// <summary>
    /// True while a role switch is running; next, previous and close ignore input until
    /// SwitchToRole clears it.
    /// </summary>
    private bool Is_Lock = false;

    void Awake()
    {
        instance = this;
        // Nodes must exist before the first Refresh, because RefreshNode indexes m_NodeList.
        CreateNodes();
    }

    void Start()
    {
        Debug.LogError("DataController.hasVideoPosCount == " + DataController.hasVideoPos.Count);
        for (int i = 0; i < DataController.hasVideoPos.Count; i++)
        {
            Debug.LogError("hasVideoPos == " + DataController.hasVideoPos[i]);
        }
        //对于已经开通session且是360渠道的玩家，进入主界面时，弹出专属视频礼包
        if (GMGSDKAssist.isAdsOpen(-1) && !Istoday())
        {
            Debug.LogError("视频礼包");
            // Runs only when the ad check for -1 passes and the stored day differs from today; the
            // coroutine waits half a second before opening the gift panel.
            StartCoroutine(WaitShowSuper());
        }
    }

    IEnumerator WaitShowSuper()
    {
        yield return new WaitForSeconds(0.5f);
        SuperGiftPanel.Show();
    }
    private bool Istoday()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, and 0 never equals a DayOfYear (1
        // to 366), so the first run counts as not today. Only the day of year is compared, so a
        // stored 45 matches day 45 of any year.
        int numDatetime = PlayerPrefs.GetInt("SupergiftDateTime");
        if (numDatetime.Equals(System.DateTime.Now.DayOfYear))
        {
            return true;
        }
        return false;
    }

    public override void OnEnable()
    {
        // Only logs when the SDK Java class is null; the rest of OnEnable still runs.
        if (AldeniaManager.instance.aldeniaSDK.GetSDKJavaClass() == null)
        {
            Debug.LogError("GetSDKJavaClass is NULL");
        }
        base.OnEnable();
        DemoSceneManager.Instance.IsShowUICamera(true);

        // Listeners added here are removed in OnDisable, so item events reach this panel only
        // while it is enabled.
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpradeEvent);
        m_UISliderListener.OnSlideEvent.AddListener(OnSlider);

        //视频上升钻石显示
        GMGSDKAssist.AndroidPlayVideo(3, 0, 0, null);
        IosFreeVideoManager.PlayVideo(3, 0, 0, null);

        // Cleared every time the panel becomes active.
        DataController.isAlreadyRelive = false;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpradeEvent);
        m_UISliderListener.OnSlideEvent.RemoveListener(OnSlider);
    }

    /// <summary>
    /// Order matters: m_DemoScene must be set before Refresh, which calls it, and Refresh must run
    /// before PlayIdle, which reads cur_RoleItem. Is_Lock is reset so a panel closed in the middle
    /// of a switch accepts input again. The default -1 keeps RoleManager's current role.
    /// </summary>
    public static void Show(int _roleId = -1)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/RoleUI");
        instance.m_DemoScene = DemoSceneManager.Instance;
        instance.Refresh(_roleId);
        instance.m_DemoScene.CameraMoveNear();
        instance.m_DemoScene.PlayIdle(instance.cur_RoleItem.itemId);
        instance.ShowStartProjector();
        GiftPushManager.instance.IsShowGiftUI(PushUIDesPos.RoleUI);
        DemoSceneManager.Instance.IsShowLight(true);
        instance.CheckCUPayMonthlyGift();
        instance.CheckCMPayMonthlyGift();
        instance.ShowCUPayImage();
        instance.Is_Lock = false;
        MusicManager.self.PlayRoleMusic(instance.cur_RoleIndex);
        instance.ShowBreakScreen();
    }

    public void RefreshRoles(int _roleId)
    {
        // Passing -1 keeps RoleManager's current role; any other value becomes the new current
        // role.
        Refresh(_roleId);
    }

    private void ShowCUPayImage()
    {
        // Activates exactly the image whose index equals MonthGiftPriceUse. If that value is
        // outside the array, every image is hidden.
        for (int i = 0; i < objCUPayImages.Length; i++)
        {
            if (i == MonthGiftMgr.MonthGiftPriceUse)
            {
                objCUPayImages[i].SetActive(true);
            }
            else
            {
                objCUPayImages[i].SetActive(false);
            }
        }
    }

    private void RefreshData()
    {
        // Item ID is index + 100, so index 3 loads item 103 and its attributes.
        cur_RoleItem = ItemManager.instance.GetItem(cur_RoleIndex + 100);
        cur_RoleAttr = RoleManager.instance.GetRoleAttrsByItemID(cur_RoleItem.itemId);
    }

    private void Refresh(int _roleId = -1)
    {
        // -1 reads the role from RoleManager; any other ID is converted to an index and written
        // back, e.g. Refresh(105) gives index 5 and sets cur_RoleId to 105.
        if (_roleId == -1)
        {
            cur_RoleIndex = RoleManager.instance.cur_RoleId - 100;
        }
        else
        {
            cur_RoleIndex = _roleId - 100;
            RoleManager.instance.cur_RoleId = _roleId;
        }

        m_RoleCount = RoleManager.instance.RoleCount;
        RefreshData();
        // Receives _roleId as given, which is -1 when the caller keeps the current role.
        m_DemoScene.ShowRoleModel(_roleId);
        m_DemoScene.IsShowBear2(cur_RoleAttr);

        textExpLevel.text = ExpManager.instance.curLevel.ToString();
        // The level text is the global experience level, while the fill amount is asked for this
        // role's item.
        imgExpProgres.fillAmount = ExpManager.instance.GetCurLevelPercent(cur_RoleItem.itemId);

        textDescribe.text = cur_RoleAttr.describe;

        //头上的星
        RrefreshStars(cur_RoleAttr.starNum);

        //头上的血
        RefreshBloods(cur_RoleAttr.Iitem.Level);

        //按钮
        objUpgradeButton.SetActive(false);
        // Every action button is hidden first, so exactly one of upgrade, max level, trial or buy
        // ends up visible below; the world-cup button stays hidden.
        objBuyButton.SetActive(false);
        objMaxLevelBtn.SetActive(false);
        objWorldCupBtn.SetActive(false);
        objOnTrialBtn.SetActive(false);


        if (!DataController.IsIos)
        {
            // Off platforms other than iOS this button starts hidden; CheckIosHandle may turn it
            // back on.
            objLightBear.SetActive(false);
        }

        // A count above zero means the role is owned, so only upgrade or max level can show.
        if (cur_RoleItem.Count > 0)
        {
            if (cur_RoleItem.Level < cur_RoleAttr.maxLevel)
            {
                objUpgradeButton.SetActive(true);
            }
            else
            {
                objMaxLevelBtn.SetActive(true);
            }
        }
        else
        {
            if (CheckIsCanTrial())
            {
                objOnTrialBtn.SetActive(true);
            }
            else
            {
                objBuyButton.SetActive(true);
            }
            // The price is set for every unowned role, even when the trial button is the one
            // shown.
            m_BuyPrice.SetPrice(cur_RoleAttr.unlockPayconfigId, true);
        }

        CheckRoleGift();
        IsShowCompetitionMark();
        //各种node
        RefreshNode();
        // Must run after CheckRoleGift, because on iOS it hides the role-gift button that
        // CheckRoleGift may have just shown.
        CheckIosHandle();

        // Also hides the planting-tree button on every refresh.
        CheckWinterParty();

    }

    //根据血量刷新死亡次数
    private void RefreshBloods(int _bloodNum)
    {
        // A count at or above the array length shows every icon; zero or a negative count hides
        // them all.
        for (int i = 0, max = m_Bloods.Length; i < max; i++)
        {
            if (i < _bloodNum)
            {
                m_Bloods[i].SetActive(true);
            }
            else
            {
                m_Bloods[i].SetActive(false);
            }
        }
    }
    //根据星数量刷新星星
    private void RrefreshStars(int _starsNum)
    {
        // Counts above max show every star and make the shift below negative.
        int max = m_Stars.Length;
        for (int i = 0; i < max; i++)
        {
            if (i < _starsNum)
            {
                m_Stars[i].SetActive(true);
            }
            else
            {
                m_Stars[i].SetActive(false);
            }
        }
        // The y offset is fixed at 40 whatever the star count.
        transStarsFather.localPosition = new Vector3((max - _starsNum) * m_StarsFatherXAdd, 40.0f, 0);
    }

    //创建角色左下角按钮
    private void CreateNodes()
    {
        // Read once in Awake; nodes are never rebuilt, so RefreshNode assumes the role count has
        // not grown since.
        int _roleCount = RoleManager.instance.RoleCount;

        RectTransform _nodeRect = objNodePrefab.GetComponent<RectTransform>();
        for (int i = 0; i < _roleCount; i++)
        {
            GameObject _objNode = GameObject.Instantiate(objNodePrefab);
            Image _imgNode = _objNode.GetComponent<Image>();

            _objNode.transform.parent = transNodeFather;
            _objNode.transform.SetParent(transNodeFather);
            // Uses integer division to centre the row. With 5 roles, width 40 and gap 10, the x
            // offsets are -100, -50, 0, 50, 100.
            _objNode.transform.localPosition = new Vector3((i - (_roleCount / 2)) * (m_NodeDistance + _nodeRect.sizeDelta.x), 0, 0);
            _objNode.transform.localEulerAngles = Vector3.zero;
            _objNode.transform.localScale = Vector3.one;
            _objNode.SetActive(true);
            m_NodeList.Add(_imgNode);
        }

        // With an even count the row sits half a step left of centre. With 4 roles the offsets are
        // -100, -50, 0, 50, centred on -25, so the parent moves right by (10 + 40) / 2 = 25.
        if (_roleCount % 2 == 0)
        {
            transNodeFather.localPosition = new Vector3(transNodeFather.localPosition.x + (m_NodeDistance + _nodeRect.sizeDelta.x) / 2, transNodeFather.localPosition.y, transNodeFather.localPosition.z);
        }
    }

    private void RefreshNode()
    {
        int _roleCount = RoleManager.instance.RoleCount;
        Item _item;
        for (int i = 0; i < _roleCount; i++)
        {
            // Node i always maps to item 100 + i, the same mapping used for cur_RoleIndex.
            _item = ItemManager.instance.GetItem(100 + i);

            if (_item.Count > 0)
            {
                ImageUtil.SetSprite(m_NodeList[i], m_NodeGot.name);
            }
            else
            {
                ImageUtil.SetSprite(m_NodeList[i], m_NodeNormal.name);
            }

            // The current role's node is overwritten with the selected sprite after the owned or
            // normal sprite is set.
            if (i == cur_RoleIndex)
            {
                ImageUtil.SetSprite(m_NodeList[i], m_NodeSelect.name);
            }
        }
    }

    private void CheckRoleGift()
    {
        // The gift button shows while any role is still locked.
        if (RoleManager.instance.IsAllRoleUnLock())
        {
            objRoleGiftBtn.SetActive(false);
        }
        else
        {
            objRoleGiftBtn.SetActive(true);
        }
    }

    public void OnClose()
    {
        // Closing is ignored while a role switch runs.
        if (Is_Lock == true)
        {
            return;
        }
        MusicManager.instance.PlayButtonClick();
        if (CompetitionUI.Is_JoinCompetition)
        {
            // The competition condition is split on underscores, and only its first field is
            // checked.
            string[] strs = DataController.instance.GetCompetitionCondition().Split('_');
            // For these two values the player is warned first. The panel closes and the
            // competition flag is cleared only when the dialog returns false; any other answer
            // leaves the screen open.
            if (strs[0] == "2" || strs[0] == "3")
            {
                string str = "您正在参加争霸赛,返回后报名费将不会返还,建议您继续比赛。";
                DialogUI.ShowDialog(str, delegate (bool result)
                {
                    if (result == false)
                    {
                        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RoleUI", false);
                        DemoSceneManager.Instance.CameraMoveFar();
                        DemoSceneManager.Instance.PlaySit(cur_RoleIndex);
                        MainUI.Show(false);
                        CompetitionUI.Is_JoinCompetition = false;
                    }
                }, false);
                return;
            }
        }
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RoleUI", false);
        DemoSceneManager.Instance.CameraMoveFar();
        DemoSceneManager.Instance.PlaySit(cur_RoleIndex);
        MainUI.Show(false);
        // The logo animation is played only if MainUI has an instance after Show.
        if (MainUI.instance != null)
        {
            MainUI.instance.PlayLogoAnim();
        }
    }

    private void OnSlider(bool _isLeft)
    {
        // A left swipe goes to the previous role, any other swipe to the next.
        if (_isLeft)
        {
            OnClickPreRole();
        }
        else
        {
            OnClickNextRole();
        }
    }

    public void OnClickNextRole()
    {
        // The click sound plays even when the lock rejects the switch.
        MusicManager.instance.PlayButtonClick();
        if (Is_Lock == false)
        {
            Is_Lock = true;
            cur_RoleIndex++;
            // Wraps past the last role to the first; with 12 roles, index 11 becomes 12 and then
            // 0.
            if (cur_RoleIndex > m_RoleCount - 1)
            {
                cur_RoleIndex = 0;
            }
            //record current role index to local
            RoleManager.instance.cur_RoleId = cur_RoleIndex + 100;
            // Cancels projector or break-screen coroutines from the previous role before the new
            // switch starts.
            StopAllCoroutines();
            StartCoroutine(SwitchToRole(cur_RoleIndex));
        }
    }

    public void OnClickPreRole()
    {
        MusicManager.instance.PlayButtonClick();
        if (Is_Lock == false)
        {
            Is_Lock = true;
            cur_RoleIndex--;
            // Wraps below zero to the last role; with 12 roles, index 0 becomes 11.
            if (cur_RoleIndex < 0)
            {
                cur_RoleIndex = m_RoleCount - 1;
            }
            RoleManager.instance.cur_RoleId = cur_RoleIndex + 100;
            StopAllCoroutines();
            StartCoroutine(SwitchToRole(cur_RoleIndex));
        }
    }

    public void OnClickStartGameWorldCup()
    {
        // An unowned role must be bought before the world-cup screen opens; owned roles open it at
        // once.
        if (cur_RoleItem.Count <= 0)
        {
            // On operator builds no purchase is offered: a tip is shown and the view switches back
            // to role 0.
            if (AldeniaManager.instance.aldeniaSDK.isOperators())
            {
                UIManager.instance.showAlertTip("当前人物尚未购买！");
                cur_RoleIndex = 0;
                //record current role index to local
                RoleManager.instance.cur_RoleId = cur_RoleIndex + 100;
                StopAllCoroutines();
                StartCoroutine(SwitchToRole(cur_RoleIndex));
            }
            else
            {
                if (PaymentManager.instance.IsNeedShowChargeGiftUI(false) == true)
                {
                    GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面, () =>
                    {
                        m_currentModel = GAME_TYPE.WorldCup;
                        WorldCupUI.Show();
                    });
                }
                else
                {
                    if (cur_RoleItem.itemId == 101 ||
                        cur_RoleItem.itemId == 103 ||
                        cur_RoleItem.itemId == 104)
                    {
                        // Items 101, 103 and 104 go through HandleTwoPriceRole, whose success
                        // callbacks call StartGame rather than opening the world-cup screen.
                        HandleTwoPriceRole(cur_RoleItem.itemId);
                    }
                    else
                    {
                        NeedBuyTipUI.Show(cur_RoleItem.itemId, cur_RoleAttr.unlockPayconfigId, (result) =>
                        {
                            if (result)
                            {
                                GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面, () =>
                                {
                                    m_currentModel = GAME_TYPE.WorldCup;
                                    WorldCupUI.Show();
                                });
                            }
                        }, true);
                    }
                }
            }
        }
        else
        {
            m_currentModel = GAME_TYPE.WorldCup;
            WorldCupUI.Show();
        }
    }

    public void OnClickStartEndlessGame()
    {
        // The mode is set before the shared start path, so StartGame passes EndLess on.
        m_currentModel = GAME_TYPE.EndLess;
        OnClickStartGame();
    }

    public void OnClickStartGame()
    {
        MusicManager.instance.PlayButtonClick();
        // StartGame is reached for an unowned role only from a payment callback.
        if (cur_RoleItem.Count <= 0)
        {
            //视频诚意
            if (PaymentManager.instance.paymentSdk.isHaveInternet == false)
            {
                UIManager.instance.showAlertTip("当前人物尚未购买！");
                cur_RoleIndex = 0;
                RoleManager.instance.cur_RoleId = cur_RoleIndex + 100;
                StopAllCoroutines();
                StartCoroutine(SwitchToRole(cur_RoleIndex));
            }
            else if (AldeniaManager.instance.aldeniaSDK.isOperators())
            {
                UIManager.instance.showAlertTip("当前人物尚未购买！");
                cur_RoleIndex = 0;
                //record current role index to local
                RoleManager.instance.cur_RoleId = cur_RoleIndex + 100;
                StopAllCoroutines();
                StartCoroutine(SwitchToRole(cur_RoleIndex));
            }
            else
            {
                // When the charge-gift check passes, payment starts directly without the confirm
                // dialog.
                if (PaymentManager.instance.IsNeedShowChargeGiftUI(false) == true)
                {
                    GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面, () =>
                    {
                        StartGame();
                    });
                }
                else
                {
                    if (cur_RoleItem.itemId == 101 ||
                        cur_RoleItem.itemId == 103 ||
                        cur_RoleItem.itemId == 104)
                    {
                        HandleTwoPriceRole(cur_RoleItem.itemId);
                    }
                    else
                    {
                        NeedBuyTipUI.Show(cur_RoleItem.itemId, cur_RoleAttr.unlockPayconfigId, (result) =>
                        {
                            if (result)
                            {
                                GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面, () =>
                                {
                                    StartGame();
                                });
                            }
                        }, true);
                    }
                }
            }
        }
        else
        {
            StartGame();
        }
    }

    /// <summary>
    /// Only items 101, 103 and 104 have cases; any other ID shows nothing.
    /// </summary>
    private void HandleTwoPriceRole(int _roleId)
    {
        string tipMsg = "";
        PayConfigItem payItem;
        Item _coin;
        switch (_roleId)
        {
            case 101:
            case 103:
                payItem = PayConfigManager.getPayConfig(cur_RoleAttr.unlockPayconfigId);
                Item _fragment = ItemManager.instance.GetItem(payItem.buyInFragmentId);
                // If the player holds enough fragments, the special dialog offers the fragment
                // price with pay-config -1; otherwise the standard buy dialog is shown.
                if (_fragment.Count >= payItem.priceInFragment)
                {
                    tipMsg = "尚未购买" + cur_RoleItem.name + "，是否花费" + payItem.priceInFragment + _fragment.name + "立即购买？";
                    NeedBuyTipUI.ShowSpecial(tipMsg, -1, result =>
                    {
                        if (result)
                        {
                            GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面, () =>
                            {
                                StartGame();
                            });
                        }
                    }, false);
                }
                else
                {
                    NeedBuyTipUI.Show(cur_RoleItem.itemId, cur_RoleAttr.unlockPayconfigId, result =>
                    {
                        if (result)
                        {
                            GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面, () =>
                            {
                                StartGame();
                            });
                        }
                    }, false);
                }
                break;
            case 104:
                payItem = PayConfigManager.getPayConfig(cur_RoleAttr.unlockPayconfigId);
                _coin = ItemManager.instance.GetItem((int)ItemID.金币);
                // With a coin price of 5000 and 4000 coins, the coin check fails and the dialog
                // offers the money price with the role's pay config instead.
                if (_coin.Count >= payItem.priceInCoin)
                {
                    tipMsg = "尚未购买" + cur_RoleItem.name + "，是否花费" + payItem.priceInCoin + _coin.name + "立即购买？";
                    NeedBuyTipUI.ShowSpecial(tipMsg, -1, result =>
                    {
                        if (result)
                        {
                            GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面, () =>
                            {
                                StartGame();
                            });
                        }
                    }, false);
                }
                else
                {
                    tipMsg = "尚未购买" + cur_RoleItem.name + "，是否花费" + payItem.priceInMoney + "元立即购买？";
                    NeedBuyTipUI.ShowSpecial(tipMsg, cur_RoleAttr.unlockPayconfigId, result =>
                    {
                        if (result)
                        {
                            GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面, () =>
                            {
                                StartGame();
                            });
                        }
                    }, false);

                }
                break;
        }
    }

    private void StartChallenge()
    {
        // Saves game data, stores the role item as current, initialises props and sets the match
        // state before showing VSUI.
        DataController.instance.SaveGameData(cur_RoleItem.itemId);
        DemoSceneManager.Instance.IsShowLight(false);
        RoleManager.instance.cur_RoleId = cur_RoleItem.itemId;
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RoleUI", false);
        PropManager.instance.InitData();
        ChallengeManager.instance.vsUIState = VSState.Match;
        VSUI.Show();
    }

    private void StartGame()
    {
        // Re-enabled here in case a ShowProjector coroutine turned it off.
        m_DemoScene.demoSceneProjector.enabled = true;
        // The two battle challenge types go to challenge mode unless the current mode is world
        // cup.
        if ((ChallengeManager.instance.m_ChallengeType == ChallengeType.对战赢金币 || ChallengeManager.instance.m_ChallengeType == ChallengeType.对战赢钻石) && CurrentModel != GAME_TYPE.WorldCup)
        {
            StartChallenge();
        }
        else
        {
            DataController.instance.SaveGameData(cur_RoleItem.itemId);
            DemoSceneManager.Instance.IsShowLight(false);
            RoleManager.instance.cur_RoleId = cur_RoleItem.itemId;
            PropManager.instance.InitData();
            // The current mode is passed on; the result of IsShowStartScene below decides between
            // the animated entry and a direct start.
            BearUIManager.getInstance().mInf.StartGame1(CurrentModel);
            if (BearUIManager.getInstance().mInf.IsShowStartScene())
            {
                //播放动画进入游戏；来自RoleGameStartCommand中的回调
                m_DemoScene.StartGameAnim();
                GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RoleUI", false);
            }
            else
            {
                // The direct start hides the panel and the UI camera, sets the game state to
                // Running, turns on the main camera and shows GameUI.
                GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RoleUI", false);
                DemoSceneManager.Instance.IsShowUICamera(false);
                MusicManager.self.PlayBackgroundMusic();
                Master.gameState = GameState.Running;
                DataController.instance.m_MainCamera.gameObject.SetActive(true);
                GameUI.Show();
            }
            // Counted only on the non-challenge path.
            DataController.instance.SaveEnterGameCount();
        }
    }

    private void ShowStartProjector()
    {
        // For indices 5, 10 and 11 the projector stays off for part of the idle clip. A 4-second
        // clip with keyframe 0.25 keeps it off for 1 second.
        if (IsNotLastTwoRole(cur_RoleIndex))
        {
            StartShowProjector();
        }
        else
        {
            StartShowProjector(m_DemoScene.m_RoleAnimation["Idle" + (cur_RoleIndex + 1)].length * roleWalkKeyframe[cur_RoleIndex]);
        }
    }

    private void StartShowProjector(float waitTime = 0)
    {
        // Started by method name with one argument; StopAllCoroutines in the switch methods stops
        // it as well.
        StartCoroutine("ShowProjector", waitTime);
    }
    IEnumerator ShowProjector(float waitTime)
    {
        // The projector is off during the wait and turned back on after it.
        m_DemoScene.demoSceneProjector.enabled = false;
        yield return new WaitForSeconds(waitTime);
        m_DemoScene.demoSceneProjector.enabled = true;
    }

    private void ShowBreakScreen()
    {
        // Only index 11 has the break-screen effect.
        if (cur_RoleIndex == 11)
        {
            StartCoroutine(BreakScreen(showBreakScreenKeyFrame));
        }
    }

    IEnumerator BreakScreen(float waitTime)
    {
        // showBreakScreenKeyFrame is used twice: as a fraction of the idle clip here and as
        // seconds for the second wait. With a 6-second clip and 0.5, the screen appears after 3
        // seconds and hides 0.5 seconds later.
        yield return new WaitForSeconds(m_DemoScene.m_RoleAnimation["Idle" + (cur_RoleIndex + 1)].length * showBreakScreenKeyFrame);
        breakScreen.SetActive(true);
        ShowCameraShake();
        yield return new WaitForSeconds(waitTime);
        breakScreen.SetActive(false);

    }

    private void ShowCameraShake()
    {
        // DOTween shake: 0.5 seconds, strength 3, vibrato 10, randomness 90.
        m_DemoScene.demoSceneProjector.transform.DOShakeRotation(0.5f, 3.0f, 10, 90);
    }

    public void ShowRoles(int _index)
    {
        // Jumps straight to an index; unlike next/previous it neither checks nor sets Is_Lock,
        // though SwitchToRole still clears it at the end.
        cur_RoleIndex = _index;
        RoleManager.instance.cur_RoleId = cur_RoleIndex + 100;
        StopAllCoroutines();
        StartCoroutine(SwitchToRole(_index));
    }

    IEnumerator SwitchToRole(int changeToId)
    {
        // Hides any break screen left from role 11 and restarts the projector coroutine with no
        // delay.
        breakScreen.SetActive(false);
        StartShowProjector();
        m_RoleModel = m_DemoScene.m_UIModelHelper.m_model;
        Animation anim = m_DemoScene.m_RoleAnimation;
        m_RoleModelControl = m_DemoScene.m_RoleModelControl;
        if (anim == null)
        {
            // Ends the switch here if the scene has no Animation component.
            Debug.LogError("人物切换动画组件丢失");
            yield break;
        }

        m_RoleModelControl.SetWalkAnim();
        anim.Play("WalkOutMirror");
        // Waits for the whole walk-out clip before the model is swapped.
        yield return new WaitForSeconds(anim["WalkOutMirror"].length);

        // Reads the index from RoleManager, which the caller set before starting the switch.
        Refresh(-1);
        MusicManager.self.PlayRoleMusic(changeToId);
        m_DemoScene.ShowRoleModel(changeToId);
        // Model, animation and control are read again because ShowRoleModel replaces the model.
        m_RoleModel = m_DemoScene.m_UIModelHelper.m_model;
        anim = m_DemoScene.m_RoleAnimation;
        m_RoleModelControl = m_DemoScene.m_RoleModelControl;
        m_RoleModelControl.SetWalkAnim();
        // Indices 5, 10 and 11 have no walk-in clip and go straight to their idle.
        if (IsNotLastTwoRole(changeToId))
        {
            anim.Play("WalkIntoMirror");
            StartShowProjector();
            yield return new WaitForSeconds(anim["WalkIntoMirror"].length);
        }

        // Input is unlocked once the new model is in place, before the idle clips start.
        Is_Lock = false;
        m_RoleModelControl.SetIdleAnim();
        // Clip names are 1-based: index 3 plays "Idle4". If that clip is missing, only the generic
        // Idle is queued.
        if (anim["Idle" + (cur_RoleIndex + 1)] != null)
        {
            if (IsNotLastTwoRole(changeToId))
            {
                anim.PlayQueued("Idle" + (cur_RoleIndex + 1));
            }
            else
            {
                ShowBreakScreen();
                // Same keyframe delay as ShowStartProjector, taken from this role's idle clip.
                StartShowProjector(anim["Idle" + (cur_RoleIndex + 1)].length * roleWalkKeyframe[changeToId]);
                anim.Play("Idle" + (cur_RoleIndex + 1));
            }
        }
        // The generic Idle is queued after the role's own idle in every case.
        anim.PlayQueued("Idle");
    }
    private bool IsNotLastTwoRole(int _id)
    {
        // Returns false for indices 5, 10 and 11.
        return _id != 10 && _id != 11 && _id != 5;
    }

    public void OnClickBuyBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "购买按钮", string.Empty);
        // Payment starts with no completion callback; a successful purchase refreshes the screen
        // through the item-count event.
        GameHelper.dealPay(cur_RoleAttr, DealReason.购买, PayPosCustom.选人界面);
    }

    public void OnClickUpgradeBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "升级按钮", string.Empty);
        RoleUpgradeUI.Show(cur_RoleItem.itemId);
    }
    public void OnClickAwardBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "奖品按钮", string.Empty);
        PuzzleUI.Show();
    }

    public void OnClickPetBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "宠物按钮", string.Empty);
        PetUI.Show();
    }

    public void OnClickRoleGiftBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "人物礼包按钮", string.Empty);
        // The gift screen opens only while the gift item count is below 1.
        if (ItemManager.instance.GetItem((int)ItemID.人物亏本礼包).Count < 1)
        {
            GiftRoleUI.Show();
        }
    }

    public void OnClickRedPacketBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "红包按钮", string.Empty);
        RedPacketUI.Show();
    }

    public void OnClickShoesBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "跑鞋按钮", string.Empty);
        // Passes the role's shoes ID minus 1500 to the shoes screen.
        ShoesUI.Show(cur_RoleAttr.shoesID - 1500);
    }

    public void OnClickVipBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "VIP按钮", string.Empty);
        // Non-VIP players get the VIP gift screen, VIP players the VIP screen.
        if (!VipManager.instance.IsVip())
        {
            GiftVipUI.Show();
        }
        else
        {
            VipUI.Show("主界面");
        }
    }
    public void OnClickPlantingTreeBtn()//植树节活动
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "植树节活动按钮", string.Empty);
        PlantingTreePanel.Show();
    }
    void OnItemCountChange(object sender, GameEvent evt)
    {
        // Any item's count change arrives here; only role and shoes tags react.
        ItemCountChangeEvent e = evt as ItemCountChangeEvent;
        Item item = ItemManager.instance.GetItem((int)e.itemId);

        if (item.tag.CompareTo("role") == 0)
        {
            // Refresh with no argument keeps the current role, so a purchase updates buttons and
            // nodes in place.
            Refresh();
        }
        else if (item.tag.CompareTo("shoes") == 0)
        {
            m_DemoScene.m_RoleModelControl.CheckIsShowShoes();
        }
    }

    void OnItemUpradeEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = evt as ItemUpgradeEvent;
        // Upgrades of other items are ignored.
        if ((int)e.itemId == cur_RoleItem.itemId)
        {
            Refresh();
        }
    }

    public void IsShowCompetitionMark()
    {
        // The mark shows only while a competition is joined and its title is not empty.
        if (CompetitionUI.Is_JoinCompetition == true && !string.IsNullOrEmpty(CompetitionUI.m_CompetitionTitle))
        {
            textCompetitionTitle.text = CompetitionUI.m_CompetitionTitle;
            objCompetitionMark.SetActive(true);
        }
        else
        {
            objCompetitionMark.SetActive(false);
        }
    }

    private void CheckWinterParty()
    {
        if (DataController.instance.isOpenWinterParty)
        {
            objWinterPartyBtn.SetActive(true);
        }
        else
        {
            objWinterPartyBtn.SetActive(false);
        }
        objPlantingTreeBtn.SetActive(false);
    }

    public void OnClickWinterPartyBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "主界面", "冬季派对按钮", string.Empty);
        Debug.LogError("show winterPanel ");
        WinterPartyUI.Show();
    }

    private void CheckCUPayMonthlyGift()
    {
        if (MonthGiftMgr.instance.IsShowMonthGiftBtn())
        {
            Debug.LogError("服务器关闭联通包月礼包");
        }
        else
        {
            Debug.LogError("服务器开启联通包月礼包");
        }

        // Shown only when the month-gift check passes and the payment SDK reports a CU card.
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
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "联通包月礼包", string.Empty);
        Debug.LogError("测试活动1");
        GiftCUPayMonthlyUI.Show();
        Debug.LogError("测试活动2");
    }

    private void CheckCMPayMonthlyGift()
    {
        if (MonthGiftMgr.instance.IsShowMonthGiftBtn())
        {
            Debug.LogError("服务器关闭乐家畅玩包");
        }
        else
        {
            Debug.LogError("服务器开启乐家畅玩包");
        }
        // Shown only when the month-gift check passes and the payment SDK reports a CM user.
        if (MonthGiftMgr.instance.IsShowMonthGiftBtn() && PaymentManager.instance.paymentSdk.IsCMUser())
        {
            objCMPayMonthlyBtn.SetActive(true);
        }
        else
        {
            objCMPayMonthlyBtn.SetActive(false);
        }
    }

    public void OnClickCMPayMonthlyBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "移动包月礼包", string.Empty);
        GiftCMPayMonthlyUI.Show();
    }

    private void CheckIosHandle()
    {

        // The iOS branch always shows the free-video and lottery buttons and hides role gift, VIP
        // and the Android video button.
        if (DataController.IsIos)
        {
            objFreeVideoBtn.SetActive(true);

            //单日每日免费弹窗(已领取)
            if (PlayerUtils.GetInt("IOS_FREEVIDEO_DAILY", 0) == 0)
            {
                objLightBear.SetActive(false);
                objDailyVideoBtn.SetActive(true);
            }
            else
            {
                if (DataController.instance.IsIOSVideoGetRole())
                {
                    objLightBear.SetActive(true);
                }
                else
                {
                    objLightBear.SetActive(false);
                }
                objDailyVideoBtn.SetActive(false);
            }

            objLotteryBtn.SetActive(true);
            objRoleGiftBtn.SetActive(false);
            objVipBtn.SetActive(false);
            objAndroidVideoBtn.SetActive(false);

            //判断是否有资格获得开启单日成就弹窗（已领取30钻石）
            if (!CommonDefine.ClickThirtyDiamondsCount && CommonDefine.EnterRoleUICount >= 2)
            {
                objLightBear.SetActive(true);
                objDailyVideoBtn.SetActive(false);
            }
        }
        else
        {
            //android
            if (AndroidFreeVideoManager.IsCanPlayVideo(3))
            {
                objAndroidVideoBtn.SetActive(true);

                objFreeVideoBtn.SetActive(false);
                objDailyVideoBtn.SetActive(false);

                objVipBtn.SetActive(false);
                objLotteryBtn.SetActive(false);
            }
            else
            {
                objFreeVideoBtn.SetActive(false);
                objDailyVideoBtn.SetActive(false);

                objVipBtn.SetActive(true);
                objLotteryBtn.SetActive(false);

                objAndroidVideoBtn.SetActive(false);
            }

            //如果开启gmg渠道且每日领取30钻配置打开
            if (GMGSDKAssist.isAdsOpen(-3))
            {
                //如果还没领取每日30钻带狗皮膚奖勵領取按鈕不顯示，宠物升级弹窗指向位置轉移到主界面領取奖励按钮上
                if (PlayerUtils.GetInt("GMG_FREEVIDEO_DAILY", 0) == 0)
                {
                    GMGVideoBtn.SetActive(false);
                    objLightBear.SetActive(false);
                    GMGobjDailyVideoBtn.SetActive(true);
                }
                else
                {
                    //设置gmg100钻按钮显示与否
                    if (GMGSDKAssist.isAdsOpen(-2))
                    {
                        GMGVideoBtn.SetActive(true);
                    }
                    else
                    {
                        GMGVideoBtn.SetActive(false);
                    }

                    //设置gmg带狗皮膚按钮显示与否
                    if (GMGSDKAssist.isAdsOpen(-15))
                    {
                        //带狗皮膚判断是否已经领取
                        if (DataController.instance.IsIOSVideoGetRole())
                        {
                            objLightBear.SetActive(true);
                        }
                        else
                        {
                            objLightBear.SetActive(false);
                        }
                    }
                    else
                    {
                        objLightBear.SetActive(false);
                    }
                    GMGobjDailyVideoBtn.SetActive(false);
                }
            }
            else
            {
                // With the -3 check off, the GMG daily button never shows.
                GMGobjDailyVideoBtn.SetActive(false);

                //如果还没领取每日30钻带狗皮膚奖勵領取按鈕不顯示，宠物升级弹窗指向位置轉移到主界面領取奖励按钮上
                if (PlayerUtils.GetInt("GMG_FREEVIDEO_DAILY", 0) == 0)
                {
                    GMGVideoBtn.SetActive(false);
                    objLightBear.SetActive(false);
                }
                else
                {
                    //设置gmg100钻按钮显示与否
                    if (GMGSDKAssist.isAdsOpen(-2))
                    {
                        GMGVideoBtn.SetActive(true);
                    }
                    else
                    {
                        GMGVideoBtn.SetActive(false);
                    }

                    //设置gmg带狗皮膚按钮显示与否
                    if (GMGSDKAssist.isAdsOpen(-15))
                    {
                        //带狗皮膚判断是否已经领取
                        if (DataController.instance.IsIOSVideoGetRole())
                        {
                            objLightBear.SetActive(true);
                        }
                        else
                        {
                            objLightBear.SetActive(false);
                        }
                    }
                    else
                    {
                        objLightBear.SetActive(false);
                    }
                }
            }
        }
    }

    public void OnclickGMGDailyVideoBtn()
    {
        // GMGOnDailyVideoBtnClick runs only when the video reports success.
        GMGSDKAssist.AndroidPlayVideo(-3, 1, 30, (_result) =>
        {
            if (_result)
            {
                GMGOnDailyVideoBtnClick();
            }
        });
    }

    public void GMGOnDailyVideoBtnClick()
    {
        GMGobjDailyVideoBtn.SetActive(false);

        // The light-bear and GMG video buttons follow the same check, so both show or both hide.
        if (DataController.instance.IsIOSVideoGetRole())
        {
            objLightBear.SetActive(true);
            GMGVideoBtn.SetActive(true);
        }
        else
        {
            objLightBear.SetActive(false);
            GMGVideoBtn.SetActive(false);
        }
        // Writing 1 makes CheckIosHandle take its claimed branch on later refreshes.
        PlayerUtils.Save("GMG_FREEVIDEO_DAILY", 1);
    }


    /// <summary>
    /// 单日免费视频结果回调
    /// </summary>
    void DailyVideoResult()
    {
        OnDailyVideoBtnClick();
    }

    public void OnDailyVideoBtnClick()
    {
        objDailyVideoBtn.SetActive(false);

        if (DataController.instance.IsIOSVideoGetRole())
        {
            objLightBear.SetActive(true);
        }
        else
        {
            objLightBear.SetActive(false);
        }
        // Writing 1 makes the iOS branch of CheckIosHandle hide the daily button on later
        // refreshes.
        PlayerUtils.Save("IOS_FREEVIDEO_DAILY", 1);
    }

    public void OnClickLightBear()
    {
        LightBearPanel.Show();
    }

    public void OnClickPlayVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "iOS视频按钮", string.Empty);
        // No callback is passed, so nothing on this screen changes after the video.
        IosFreeVideoManager.PlayVideo(-2, 1, 10, null);
    }

    public void OnClickPlayDailyVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "iOS视频按钮（30钻）", string.Empty);
        // The claimed state is stored only when the video reports success.
        IosFreeVideoManager.PlayVideo(-3, 1, 30, (_result) =>
        {
            if (_result)
            {
                DailyVideoResult();
            }
        });
    }

    public void OnClickLotteryBtn()
    {
        MusicManager.instance.PlayButtonClick();
        LotteryUI.Show();
    }

    /// <summary>
    /// 检查是否有试用资格
    /// </summary>
    /// <returns></returns>
    private bool CheckIsCanTrial()
    {
        // True only on iOS, with trials enabled and the trial manager accepting this role; every
        // other platform gets false.
        if (DataController.IsIos)
        {
            if (DataController.instance.Is_CanTrial)
            {
                if (OnTrialManager.instance.CheckIsOnTrial(OnTrialType.人物, cur_RoleAttr.itemId))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void OnClickOnTrialBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "试用按钮", string.Empty);
        // In the editor the trial is granted without a video; iOS and Android grant it only after
        // a successful video, and other platforms do nothing.
        if (Application.isEditor)
        {
            OnTrialManager.instance.SetOnTrial(OnTrialType.人物, cur_RoleAttr.itemId);
            StartGame();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IosFreeVideoManager.PlayVideo(-1, 0, 0, (_result) =>
            {
                if (_result)
                {
                    OnTrialManager.instance.SetOnTrial(OnTrialType.人物, cur_RoleAttr.itemId);
                    StartGame();
                }
            });
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            GMGSDKAssist.AndroidPlayVideo(-1, 0, 0, (_result) =>
            {
                if (_result)
                {
                    OnTrialManager.instance.SetOnTrial(OnTrialType.人物, cur_RoleAttr.itemId);
                    StartGame();
                }
            });
        }
    }

    public void OnClickAndroidVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "小米视频按钮", string.Empty);
        AndroidFreeVideoManager.PlayVideo(3, (_result) =>
        {
            if (_result)
            {
                // Adds 10 diamonds only when the video reports success.
                ItemManager.instance.AddItem((int)ItemID.钻石, 10);
                UIManager.instance.showAlertTip("恭喜获得10钻石");
            }
        });
    }

    public void OnclickGMGVideoBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "选人界面", "gmg视频按钮", string.Empty);
        // No callback is passed, so nothing on this screen changes after the video.
        GMGSDKAssist.AndroidPlayVideo(-2, 1, 10, null);
    }
}
