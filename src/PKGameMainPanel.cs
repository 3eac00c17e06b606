/*
 * Drives the PK match main screen: it picks which role to show, draws the role's 3D model, rank
 * badge, win stars or points, reward box and the pay buttons, and routes the fight button through
 * an ownership and purchase check before opening match preparation. The static Show entry first
 * shows the model panel and this panel, then runs InitGame to pick and draw the role, then
 * OnEnablef to slide the model panel and set the video buttons. The selected role is the 1-based
 * m_roleIndex, mirrored into ChallengeManager.SelectRoleIndex. Role and skin data are cached in
 * lazy properties keyed by that index. Back navigation closes open overlays one at a time before
 * leaving to MainUI.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using DG.Tweening;


/// <summary>
/// PK赛主界面
/// </summary>
public class PKGameMainPanel : IptvPanel
{
    /// <summary>
    /// Star images for the rank display, switched on in order by RefreshStarsShow, one per win
    /// point.
    /// </summary>
    public Image[] stars = new Image[3];

    /// <summary>
    /// Horizontal offset added to the model panel's current local x when the screen opens, tweened
    /// over moveTime seconds.
    /// </summary>
    public float panelMovePos = -150.0f;
    public float moveTime = 0.8f;
    private bool isShow = true;
    /// <summary>
    /// One past the last role index; Refresh shows a package model instead of a role when
    /// m_roleIndex equals it. The initializer runs when the component is constructed, so
    /// RoleManager.instance must already exist then.
    /// </summary>
    private int m_maxNode = RoleManager.instance.getRoleCount() + 1;


    /// <summary>
    /// Selected role as a 1-based index (heroIcons[0] is role 1); 0 is treated by
    /// CheckRoleAvailable as a gift pack and blocks the fight.
    /// </summary>
    public int m_roleIndex = 1;

    private static PKGameMainPanel s_instance;
    public static PKGameMainPanel instance
    {
        get
        {
            return s_instance;
        }
    }

    public int PKSelectRole
    {
        get
        {
            return m_roleIndex;
        }
        set
        {
            m_roleIndex = value;
        }
    }
    public const string c_name = "PKGameMainPanel";
    public GameObject boxPanel;

    public Text kaijiaName;
    public Button boxButton;
    public Image boxOpenImage;
    public Image boxCloseImage;

    public Transform[] heroIcons;

    public GameObject rulePanel;
    public GameObject gloryRankPanel;

    public Image roleIcon;
    public Text roleNickName;
    public Text gameSeason;

    public GameObject point;
    public Text pointText;

    public Text levelText;
    public Image levelImage;
    public Image levelImageLeft;
    public Image levelImageRight;
    public Image levelNumberImage;
    public GameObject star;


    /// <summary>
    /// Set to true when CheckRoleAvailable starts a purchase query for an unowned role; InitGame
    /// resets it to false.
    /// </summary>
    public static bool s_isQuery = false;



    public ButtonPayConfig m_buttonRoleUnlock;//角色试用按钮
    public ButtonPayConfig m_buttonQuickUpgrade;//快速升级按

    public ButtonPayConfig m_buttonQuickSkinUnLock;//皮肤解锁
    public ButtonPayConfig m_buttonQuickSkinUpgrade;//皮肤快速升级

    public GameObject m_buttonMaxLevel;

    public GameObject finger;

    public string m_stringSkinUnlock = null;
    public string m_stringUnlock = null;
    public string m_stringQuickUpgrade = null;


    /// <summary>
    /// Backing caches for m_roleAttr and m_skinAttr; each is reloaded when its showIndex no longer
    /// matches m_roleIndex.
    /// </summary>
    RoleAttr _roleAttr;//角色属性
    GoldenSkinConfig _skinAttr;//皮肤属性

    UIModelShow m_model
    {
        get
        {
            return UIModelShow.instance;
        }
    }
    private Item m_roleItem
    {
        get
        {
            return m_roleAttr.Iitem;
        }
    }

    /// <summary>
    /// Reloads the role when nothing is cached, when the cached showIndex differs from m_roleIndex,
    /// or once after InitGame sets isShow to true; the getter then clears isShow so later reads
    /// reuse the cache until the index changes.
    /// </summary>
    private RoleAttr m_roleAttr
    {
        get
        {
            if ((_roleAttr == null || isShow == true) || _roleAttr.showIndex != m_roleIndex)
            {
                isShow = false;
                _roleAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_roleIndex);
            }
            return _roleAttr;
        }
    }

    private GoldenSkinConfig m_skinAttr
    {
        get
        {
            if (_skinAttr == null || _skinAttr.showIndex != m_roleIndex)
            {
                _skinAttr = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(m_roleIndex);
            }
            return _skinAttr;
        }
    }

    /// <summary>
    /// Reads the player's random-role setting every time it is accessed; InitGame uses it to decide
    /// whether to pick a random role.
    /// </summary>
    static bool s_randomShow
    {
        get
        {
            return DataController.instance.IsRandomRole();
        }
    }

    /// <summary>
    /// 注意：Show()入口方法，一般不需private。但是该游戏主界面需要作为刷新时回退的panel，所以必须声明为public
    /// </summary>
    public static void Show(bool isShow = true, int showIndex = 0)
    {
        // The order matters: the model panel and this panel are shown before InitGame draws into
        // them, and OnEnablef moves the model panel only after the role model has been set up.
        UIModelShow.Show();
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.InitGame(isShow, showIndex);
        instance.OnEnablef();
    }

    private void Awake()
    {
        // Stores the singleton reached through instance; Show relies on this having run by the
        // time it calls InitGame.
        s_instance = this;
    }

    private void InitGame(bool isShowUnlock = true, int showIndex = 0)
    {
        // Records that the PK preparation screen is the current PK UI state.
        GameDataManager.setVal(G_DataType.UIPKGameMainIndex, (int) UIPKGameMainIndex.PK赛准备界面);


        s_isQuery = false;
        isShow = true;
        // An explicit showIndex wins and is used as is, without writing
        // ChallengeManager.SelectRoleIndex; only the other branches update it.
        if (showIndex != 0)
        {
            m_roleIndex = showIndex;
        }
        else
        {
            // A random role is picked only when unlock display is requested, the random-role
            // setting is on and at least one Card_Pk item is held. It is drawn from the roles
            // still available to unlock, or, if that list is empty, uniformly from 1..count; with
            // 5 roles, Random.Range(0, 5) gives 0..4, and +1 gives 1..5.
            if (isShowUnlock == true && s_randomShow && ItemManager.instance.GetItem(ItemID.Card_Pk) .Count> 0)
            {
                List<IPayData> _list = GameHelper.getListAvailableUnlock(RoleManager.instance);
                if (_list.Count > 0)
                    m_roleIndex = (_list[UnityEngine.Random.Range(0, _list.Count)] as RoleAttr).showIndex;
                else
                    m_roleIndex = UnityEngine.Random.Range(0, RoleManager.instance.getRoleCount()) + 1;
            }
            else
            {
                // Otherwise the role currently in use is shown again.
                m_roleIndex = (GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr).showIndex;
                HowinLog.Log("m_roleIndex===============" + m_roleIndex);
            }
            ChallengeManager.SelectRoleIndex = m_roleIndex;
        }


        // Refresh builds the model and reads m_roleAttr, which reloads because isShow was just set
        // to true.
        instance.Refresh(false);

        SetIconIndex();

        GameHelper.SetSpriteCustom(instance.roleIcon, ChallengeManager.PlayerIconName);

        instance.roleNickName.text = ChallengeManager.NickName;

        ShowLevel();

        RefreshButton();

        RefreshBoxes();


        ShowFinger();


    }



    private void OnEnablef()
    {

        PackagePushManage.Show(TypePos.PK赛主界面);

        MoveModelShowPanel();

        CheckIosHandle();

    }

    /// <summary>
    /// Clears every hero icon's selection highlight and toggle when the panel is disabled, so the
    /// next open starts from a blank selection before SetIconIndex marks one.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        for (int i = 0; i < heroIcons.Length; i++)
        {
            int index = i;
            heroIcons[index].Find("selectedImage").gameObject.SetActive(false);
            heroIcons[index].GetComponent<Toggle>().isOn = false;
        }

    }

    public Button GetBoxButton()
    {
        return boxButton;
    }

    public void SetBoxImageNativeSize()
    {
        boxOpenImage.SetNativeSize();
        boxCloseImage.SetNativeSize();
    }

    public Image GetBoxOpenImage()
    {
        return boxOpenImage;
    }

    public Image GetBoxCloseImage()
    {
        return boxCloseImage;
    }

    /// <summary>
    /// Loads both sprites for box _boxNum but leaves only the closed image visible.
    /// </summary>
    public void SetBoxCloseAndOpen(int _boxNum)
    {
        var tempPKBox = PKBoxManager.instance.GetPKBoxByID(_boxNum);
        
        GameHelper.SetSpriteCustom(boxOpenImage, tempPKBox.BoxOpenIconName);

        GameHelper.SetSpriteCustom(boxCloseImage, tempPKBox.BoxCloseIconName);
        boxOpenImage.gameObject.SetActive(false);

        boxCloseImage.gameObject.SetActive(true);
    }

    public void ShowFinger()
    {
        // The pointing hint is shown only while the player is on box 1 and UserRank.NeedScore is 4
        // or more; OnBoxClick calls this again after a click.
        if (ChallengeManager.CurrentBoxNum == 1 && ChallengeManager.UserRank.NeedScore >= 4)
        {
            finger.SetActive(true);
        }
        else
        {
            finger.SetActive(false);
        }
    }



    void MoveModelShowPanel()
    {
        // Reads the panel's position at the moment of the call, so the target is relative to
        // wherever it is now: with x = 0 and the default -150 it tweens to x = -150. The
        // two-argument Vector3 sets z to 0.
        objectShow = UIManager.instance.GetPanel("UIModelShow");
        m_modelShowPos = objectShow.transform.localPosition;
        Vector3 _toPos = new Vector3(m_modelShowPos.x + panelMovePos, m_modelShowPos.y);
        tw = objectShow.transform.DOLocalMove(_toPos, moveTime);
    }
    GameObject objectShow;
    Vector3 m_modelShowPos;
    Tweener tw;
    /// <summary>
    /// 刷新人物lv现实
    /// </summary>
    public void Refresh(bool isPlayAnimation = false, bool isModel = true)
    {
        // The package entry (index m_maxNode) shows the package item's model without a pet, and
        // skips the button and icon refresh that the role branch does.
        if (m_roleIndex == m_maxNode)
        {
            m_model.init(ItemManager.instance.GetItem(getPackageItemID()), null, false);

        }
        else
        {
            Item petItem = null;
            // The currently selected pet, if any, is shown next to the role model; otherwise the
            // pet slot is null.
            if (!GameHelper.isEmptyCurrent(PetManger.instance))
            {
                IPayData respondIPayData = GameHelper.getDataCurrent(PetManger.instance);
                petItem = respondIPayData.Iitem;
            }
            m_model.init(m_roleAttr.Iitem, petItem, false);
            RefreshButton();
            RefreshIconIndex();
        }
    }

    private int getPackageItemID()
    { 
        return CallsManager.instance.getZXJPackage();
    }




    private void SetIconIndex()
    {
        // Icon i stands for role i + 1. Only the selected icon has its selectedImage switched on
        // here; the others only get their toggles cleared, and OnDisable switches all highlights
        // off.
        for (int i = 0; i < heroIcons.Length; i++)
        {
            int index = i;
            if (ChallengeManager.SelectRoleIndex == (index + 1))
            {
                heroIcons[index].Find("selectedImage").gameObject.SetActive(true);
                heroIcons[index].GetComponent<Toggle>().isOn = true;
            }
            else
            {
                heroIcons[index].GetComponent<Toggle>().isOn = false;
            }
        }
    }


    /// <summary>
    /// Same marking as SetIconIndex, used after the selected role changes while the panel stays
    /// open.
    /// </summary>
    private void RefreshIconIndex()
    {
        for (int i = 0; i < heroIcons.Length; i++)
        {
            int index = i;
            if (ChallengeManager.SelectRoleIndex == (index + 1))
            {
                heroIcons[index].Find("selectedImage").gameObject.SetActive(true);
                heroIcons[index].GetComponent<Toggle>().isOn = true;
            }
            else
            {
                heroIcons[index].GetComponent<Toggle>().isOn = false;
            }
        }
    }

    public void RefreshStarsShow()
    {
        // Turns off every star, then turns on one star per win point, starting from the first.
        // With zero points the method returns with all stars off. More than 3 points would run
        // past the stars array.
        int _playWinNum = RankLogic.instance.GetWinPointByScore(ChallengeManager.PlayerPoint);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
        }
        if (_playWinNum == 0)
        {
            return;
        }
        else
        {
            for (int i = 0; i < _playWinNum; i++)
            {
                int index = i;
                stars[index].gameObject.SetActive(true);
            }
        }

    }

    public void ShowWinPoint()
    {
        // Shows the win points derived from ChallengeManager.PlayerPoint as a number, used instead
        // of stars at the final level.
        pointText.text = RankLogic.instance.GetWinPointByScore(ChallengeManager.PlayerPoint).ToString();
    }

    private void ShowLevel()
    {
        // At the final level (isFinalLevel == 1) a point count replaces the stars, level number
        // and side images; below it, stars are shown.
        if (ChallengeManager.UserRank.isFinalLevel == 1)
        {
            point.SetActive(true);
            star.SetActive(false);
            levelNumberImage.gameObject.SetActive(false);
            levelImageLeft.gameObject.SetActive(false);
            levelImageRight.gameObject.SetActive(false);
            ShowWinPoint();
        }
        else
        {
            point.SetActive(false);
            star.SetActive(true);
            levelNumberImage.gameObject.SetActive(true);
            levelImageLeft.gameObject.SetActive(true);
            levelImageRight.gameObject.SetActive(true);
            RefreshStarsShow();
        }
        GameHelper.SetSpriteCustom(levelImage, ChallengeManager.UserRank.RankIconName);
        levelImage.SetNativeSize();
        levelText.text = ChallengeManager.UserRank.RankName;
        // The side images use the rank icon name with "2" appended.
        GameHelper.SetSpriteCustom(levelImageLeft, ChallengeManager.UserRank.RankIconName + "2");
        GameHelper.SetSpriteCustom(levelImageRight, ChallengeManager.UserRank.RankIconName + "2");
        levelImageLeft.SetNativeSize();
        levelImageRight.SetNativeSize();
        string _imageSize = "";
        // Odd rank IDs use the "Lv2" number sprite and even ones "Lv1"; for example, RankID 3
        // gives "Lv2" and RankID 4 gives "Lv1".
        if (ChallengeManager.UserRank.RankID % 2 == 1)
        {
            _imageSize = "2";
        }
        else
        {
            _imageSize = "1";
        }
        GameHelper.SetSpriteCustom(levelNumberImage, "Lv" + _imageSize);
        levelNumberImage.SetNativeSize();
    }

    public void OnClickFight()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛主界面", "准备按钮", "");
        // ReadyFight runs only if CheckRoleAvailable finds the role owned and its model present;
        // otherwise a purchase, switch or download prompt is shown instead.
        CheckRoleAvailable(ReadyFight);
    }

    public void ReadyFight()
    {
        // Hides this panel and the model panel before the match preparation panel opens.
        Close();
        PrepareForMatchPanel.Show();
    }

    private void Close()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);

        UIModelShow.Hide();

    }

    /// <:summary>
    /// 刷新按钮
    /// </:summary>
    private void RefreshButton()
    {
        // The skin is looked up by the role's own showIndex and captured in the lambdas below. The
        // other lambdas read m_roleAttr and m_skinAttr each time they are evaluated.
        GoldenSkinConfig skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(m_roleAttr.showIndex);

        // Each pay button gets a pay config ID and a visibility predicate: unlock while the role
        // is not owned, and quick upgrade while it is owned and below max level. Skin unlock is
        // shown only for a maxed role whose gold skin is not owned while gold skins are enabled,
        // and skin upgrade for an owned skin below max level.
        m_buttonRoleUnlock.init(m_roleAttr.getPayConfigIDUnlock(), () => !m_roleAttr.isGet(), m_stringUnlock);
        m_buttonQuickUpgrade.init(m_roleAttr.getPayConfigIDQuickUpgrade(), () => m_roleAttr.isGet() && !GameHelper.isMaxLevel(m_roleAttr), m_stringQuickUpgrade, null, TypeButtonPay.道具);

        m_buttonQuickSkinUnLock.init(skin.getPayConfigIDUnlock(), () => GameHelper.isMaxLevel(m_roleAttr) && !skin.isGet() && GoldenSkinManger.s_isShowGoldSkin, m_stringSkinUnlock);
        m_buttonQuickSkinUpgrade.init(m_skinAttr.getPayConfigIDQuickUpgrade(), () => m_skinAttr.isGet() && !GameHelper.isMaxLevel(m_skinAttr) && GoldenSkinManger.s_isShowGoldSkin, m_stringQuickUpgrade, null, TypeButtonPay.道具);

        // With gold skins enabled, the max-level marker shows only for an owned, maxed skin;
        // otherwise it follows whether the role is maxed.
        m_buttonMaxLevel.SetActive(GoldenSkinManger.s_isShowGoldSkin ? (m_skinAttr.isGet() ? GameHelper.isMaxLevel(m_skinAttr) : false) : GameHelper.isMaxLevel(m_roleAttr));

        kaijiaName.text = m_roleAttr.Iitem.name;

        // The trial button is offered only for an unowned role, and only when ad type 1 is
        // available.
        if (m_roleAttr.isGet() == false)
        {
            if (GameHelper.HasAdType(1))
            {
                objIosOnTrialBtn.SetActive(true);
            }
            else
            {
                objIosOnTrialBtn.SetActive(false);
            }
        }
        else
        {
            objIosOnTrialBtn.SetActive(false);
        }

    }

    public void RefreshBoxes()
    {
        // Re-enables the box button, which OnBoxClick disables once every box has been passed.
        boxButton.enabled = true;
        //判断是否到达最高宝箱
        if (ChallengeManager.CurrentBoxNum > PKBoxManager.instance.GetPKBoxList().Count)
        {
            var newPKBox = PKBoxManager.instance.GetPKBoxByID(ChallengeManager.MaxBoxNum);

            GameHelper.SetSpriteCustom(boxOpenImage, newPKBox.BoxOpenIconName);

            GameHelper.SetSpriteCustom(boxCloseImage, newPKBox.BoxCloseIconName);

            boxCloseImage.gameObject.SetActive(false);
            boxOpenImage.gameObject.SetActive(true);

        }
        else
        {
            var newPKBox = PKBoxManager.instance.GetPKBoxByID(ChallengeManager.CurrentBoxNum);

            GameHelper.SetSpriteCustom(boxOpenImage, newPKBox.BoxOpenIconName);
            GameHelper.SetSpriteCustom(boxCloseImage, newPKBox.BoxCloseIconName);

            boxOpenImage.gameObject.SetActive(false);
            boxCloseImage.gameObject.SetActive(true);
        }

        boxOpenImage.SetNativeSize();
        boxCloseImage.SetNativeSize();
    }

    public void OnBoxClick()
    {

        //判断是否到达最高宝箱 如果达到最高宝箱 显示
        if (ChallengeManager.CurrentBoxNum <= PKBoxManager.instance.GetPKBoxList().Count)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "PK赛主界面", "宝箱按钮", "");
            boxPanel.SetActive(true);
        }
        else
        {
            ChallengeManager.BoxEnough = true;
            boxButton.enabled = false;
        }

        ShowFinger(); //适用于第一次打开宝箱
    }

    public void OnCloseClick()
    {
        Close();//关闭时关闭模型
        // Returns to MainUI, passing the selected role so it stays selected there.
        MainUI.Show(true, true, ChallengeManager.SelectRoleIndex);
    }

    public override void Cancel()
    {
        //判断是否有其他模块需要响应返回
        OnClose();
    }
    /// <summary>
    /// 窗体管理器返回响应
    /// </summary>
    public void OnClose()
    {
        // Each back press closes one layer in this order: rules, glory ranking, box panel; only
        // when none is open does the screen itself close.
        if (rulePanel.activeSelf)
        {
            OnRuleCloseClick();
        }
        else if (gloryRankPanel.activeSelf)
        {
            gloryRankPanel.SetActive(false);
        }
        else if (boxPanel.activeSelf)
        {
            boxPanel.SetActive(false);
        }
        else
        {
            OnCloseClick();
        }
    }


    #region 点击按钮回调处理
    #region 经典人物购买确认回调处理

    private void callback_buyRole(bool isOK)
    {
        // An already owned role only hides the special view. A confirmed purchase starts the
        // unlock payment and refreshes the model and icons on success. A declined purchase
        // switches to a random owned role.
        if (m_roleAttr.isGet())
        {
            UIUniversalViewSpecial.Hide();
        }
        else if (isOK)
        {
            GameHelper.dealPay(m_roleAttr, PayMgr.DealReason.unlock, PayPosCustom.游戏界面,
                (IO) => { if (IO) { Refresh(); RefreshIconIndex(); UIQuickToBuyView.Hide(); } });
        }
        else
        {
            //选择其它可用的角色
            List<IPayData> _list = GameHelper.getListAvailableIsGet(RoleManager.instance);
            m_roleIndex = (_list[UnityEngine.Random.Range(0, _list.Count)] as RoleAttr).showIndex;
            ChallengeManager.SelectRoleIndex = m_roleIndex;
            Refresh(); 
            RefreshIconIndex(); 
            UIQuickToBuyView.Hide();
        }
    }
    #endregion
    public void CheckRoleAvailable(CallBack_Void call)
    {
        int _roleIndex = m_roleIndex;
        switch (_roleIndex)
        {
            // Index 0 is only logged, and the callback is never called, so the fight does not
            // start.
            case 0:
                HowinLog.Log("人物大礼包");
                return;
        }
        //检查当前角色是否是试用角色是否使用过期
        if (m_roleAttr.isGet() == false)
        {
            //游戏运营账号不允许设置或者弹出提示未购买提示
            if (AldeniaManager.instance.aldeniaSDK.isOperators())
            {
                UIManager.instance.showAlertTip("当前人物未购买！");
                List<IPayData> _list = GameHelper.getListAvailableIsGet(RoleManager.instance);
                m_roleIndex = (_list[UnityEngine.Random.Range(0, _list.Count)] as RoleAttr).showIndex;
                Refresh();
            }
            else
            {
                s_isQuery = true;
                // From here on, the price decides the prompt.
                PayConfigItem _payConfig = PayConfigManager.getPayConfig(m_roleAttr.getPayConfigIDUnlock());
                //只有钻石的情况
                if (GameHelper.isOnlyMoney(_payConfig))
                {
                    if (PaymentManager.instance.paymentSdk.IsSpecialUser)
                    {
                        GameHelper.dealPay(m_roleAttr, PayMgr.DealReason.unlock, PayPosCustom.游戏界面, callback_buyRole);
                        return;
                    }
                    UIQuickToBuyView.Show("提 示",
                                          m_roleAttr.Iitem.name + "未购买," + "是否花费" + _payConfig.priceInMoney + "元购买？",
                                              m_roleAttr.Iitem.spriteName, "购 买", null,
                                              callback_buyRole, false, false, NotEnoughItem.不做处理);
                    return;
                }


                Item _goldItem = ItemManager.instance.GetItem(ItemID.Coin);
                Item _diamondItem = ItemManager.instance.GetItem(ItemID.Diamond);
                // The coin price is checked before the diamond price, so a config with both is
                // offered in coins. If neither is set and it is not money-only, no prompt appears.
                if (_payConfig.priceInCoin != 0)
                {
                    if (PaymentManager.instance.paymentSdk.IsSpecialUser)
                    {
                        // Special users who lack enough coins go straight to payment; those who
                        // have enough get the confirmation. Non-special users always get it.
                        if (_payConfig.priceInCoin > ItemManager.instance.GetItem(ItemID.Coin).Count)
                        {
                            GameHelper.dealPay(m_roleAttr, PayMgr.DealReason.unlock, PayPosCustom.游戏界面, callback_buyRole);
                        }
                        else
                        {
                            UIQuickToBuyView.Show("提 示",
                                                  m_roleAttr.Iitem.name + "未购买," + "是否立即花费" + _payConfig.priceInCoin + _goldItem.name + "购买?",
                                                  m_roleAttr.Iitem.spriteName, "好 的",
                                                  null, callback_buyRole,
                                                  false, false, NotEnoughItem.不做处理);
                        }
                        return;
                    }
                    UIQuickToBuyView.Show("提 示",
                                          m_roleAttr.Iitem.name + "未购买," + "是否立即花费" + _payConfig.priceInCoin + _goldItem.name + "购买?",
                                          m_roleAttr.Iitem.spriteName, "好 的",
                                          null, callback_buyRole,
                                          false, false, NotEnoughItem.不做处理);
                }
                else if (_payConfig.priceInDiamond != 0)
                {
                    if (PaymentManager.instance.paymentSdk.IsSpecialUser)
                    {
                        // The diamond branch follows the same rule as the coin branch, comparing
                        // against the diamond count.
                        if (_payConfig.priceInDiamond > ItemManager.instance.GetItem(ItemID.Diamond).Count)
                        {
                            GameHelper.dealPay(m_roleAttr, PayMgr.DealReason.unlock, PayPosCustom.游戏界面, callback_buyRole);
                        }
                        else
                        {
                            UIQuickToBuyView.Show("提 示",
                                                  m_roleAttr.Iitem.name + "未购买," + "是否立即花费" + _payConfig.priceInDiamond + _diamondItem.name + "购买?",
                                                  m_roleAttr.Iitem.spriteName, "好 的",
                                                  null, callback_buyRole,
                                                  false, false, NotEnoughItem.不做处理);
                        }

                        return;
                    }
                    UIQuickToBuyView.Show("提 示",
                                          m_roleAttr.Iitem.name + "未购买," + "是否立即花费" + _payConfig.priceInDiamond + _diamondItem.name + "购买?",
                                          m_roleAttr.Iitem.spriteName, "好 的",
                                          null, callback_buyRole,
                                          false, false, NotEnoughItem.不做处理);
                }
            }
        }
        else
        {
            // An owned role still needs its 3D model present before its selection is saved and the
            // callback runs.
            if (!CheckRoleModel(m_roleItem.itemId))
            {
                return;
            }
            SaveRoleUIData();
            call();
        }
    }

    void SaveRoleUIData()
    {
        // Makes the shown role the current one, saves it, and mirrors the index for other screens.
        RoleManager.instance.ICurrentID = m_roleAttr.Iitem.itemId;
        DataController.instance.SaveGameData();
        ChallengeManager.SelectRoleIndex = m_roleIndex;

    }

    private void OnConfirmDownloadRoleCallBack(bool result)
    {
    }

    private bool CheckRoleModel(int mCurRoleID)
    {
        //显示模型3D人物
        Item _item = ItemManager.instance.GetItem(mCurRoleID);
        RoleAttr _roleAtt = RoleManager.instance.getRoleAttr(mCurRoleID);

        // Only items tagged "role" are checked for a model. When it is absent, the player is asked
        // to fetch it and false stops the caller.
        if (_item.tag == "role" && GameModelHelper.getGameModelHelperByItemIDStart((ItemIDCustom)100).HasModel(_roleAtt.itemID) == false)
        {
            HowinLog.Error("提示下载人物");

            NoticeUI.Show(_item.name + "还未到场，是否通知" + _item.name + "参加?", OnConfirmDownloadRoleCallBack);

            return false;
        }
        return true;
    }



    /// <summary>
    /// 快速解锁 经典人物
    /// </summary>
    public void OnClicMidkUnlock()
    {
        // Each pay handler below acts only while its precondition holds, and on a confirmed
        // payment re-runs RefreshButton so button visibility follows the new state.
        if (m_roleAttr.isGet() == false)
        {
            GameHelper.dealPay(m_roleAttr, PayMgr.DealReason.unlock, PayPosCustom.游戏界面, (isConfirm) =>
            {
                if (isConfirm)
                    RefreshButton();
            });
        }
    }
    /// <summary>
    /// 快速升级
    /// </summary>
    public void OnClickQuickUpgrade()
    {
        if (m_roleAttr.isGet() == true && !GameHelper.isMaxLevel(m_roleAttr))
        {
            // Records an order tag made of three numbers joined by underscores (trigger type, role
            // index, skin level) before the payment starts; for role 2 the middle part is 2.
            MissionOrderCensor.instance.RecordForCharge10 = string.Format("{0}_{1}_{2}",
                (int)MissionOrderTrigger.人物快速解锁升级, m_roleIndex, (int)GoldenSkinLevel.非黄金头像);

            GameHelper.dealPay(m_roleAttr, PayMgr.DealReason.quickLevelUp, PayPosCustom.游戏界面, (isConfirm) =>
            {
                if (isConfirm)
                    RefreshButton();
            });
        }
    }

    /// <summary>
    /// 解锁皮肤
    /// </summary>
    public void OnClicSkinUnlock()
    {
        // The skin is looked up by the role's showIndex rather than through the cached m_skinAttr.
        GoldenSkinConfig skin = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(m_roleAttr.showIndex);
        if (skin.isGet() == false)
        {
            GameHelper.dealPay(skin, PayMgr.DealReason.unlock, PayPosCustom.游戏界面, (isConfirm) =>
            {
                if (isConfirm)
                    RefreshButton();
            });
        }
    }

    /// <summary>
    ///皮肤快速升级
    /// </summary>
    public void OnClickSkinQuickUpgrade()
    {
        if (m_skinAttr.isGet() == true && !GameHelper.isMaxLevel(m_skinAttr))
        {
            GameHelper.dealPay(m_skinAttr, PayMgr.DealReason.quickLevelUp, PayPosCustom.游戏界面, (isConfirm) =>
            {
                if (isConfirm)
                    RefreshButton();
            });
        }
    }



    /// <summary>
    /// 升级角色
    /// </summary>
    public void OnClickRoleUpgrade()
    {
        //判断是否有角色卡片
        if (m_roleItem.Count > 0)
        {
            if (m_roleAttr.maxLevel > m_roleItem.Level)
            {
                GameHelper.dealPay(m_roleAttr, PayMgr.DealReason.levelUp, PayPosCustom.游戏界面, (isConfirm) =>
                {
                    if (isConfirm)
                        RefreshButton();
                });
            }
            else
            {
                UIManager.instance.showAlertTip("角色已满级!");
            }
        }
    }

    public void OnRuleOpenClick()
    {
        rulePanel.SetActive(true);
    }

    public void OnRuleCloseClick()
    {
        rulePanel.SetActive(false);
    }

    public void OnGloryRankClick()
    {
        gloryRankPanel.SetActive(true);
    }
    #endregion

    #region 苹果IOS 审核视频模块
    public GameObject objIosVideoBtn;
    public GameObject objIosOnTrialBtn;



    /// <summary>
    /// Without ad type 1, both the video and trial buttons are hidden. With it, the video button is
    /// shown and the trial button keeps the state that RefreshButton set.
    /// </summary>
    void CheckIosHandle()
    {
        if (GameHelper.HasAdType(1))
        {
            objIosVideoBtn.SetActive(true);
        }
        else
        {
            objIosVideoBtn.SetActive(false);
            objIosOnTrialBtn.SetActive(false);
        }
    }


    public void OnClickVideoGiftBtn()
    {
        // An active promotion takes over the button. Otherwise a video is shown, and its callback
        // adds 10 of item 1 and shows a tip.
        if (PromotionManager.instance != null && PromotionManager.instance.CheckIsPromotion())
        {
            promotionBtn.OnBtnClick();
		}
		else
		{
			GameHelper.ShowDomobVideo(DomobVideoPosType.帝摩视频, () =>
			{
				ItemManager.instance.AddItem(1, 10);
				UIManager.instance.showAlertTip("获得10钻石");
			});
		}
	}

    public void OnClickIosOnTrialBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛主界面", "试用按钮", "");
        // In the editor the video is skipped. Both paths mark the role as on trial, make it
        // current, save it, select it and go straight to ReadyFight without the ownership check.
        if (UnityEngine.Application.isEditor)
        {
            OnTrialManager.instance.SetOnTrial(OnTrialType.人物, m_roleIndex);

            RoleManager.instance.ICurrentID = m_roleAttr.Iitem.itemId;
            DataController.instance.SaveGameData();

            ChallengeManager.SelectRoleIndex = m_roleIndex;
            ReadyFight();
        }
        else
        {
            GameHelper.ShowDomobVideo(DomobVideoPosType.帝摩视频, () =>
            {
                OnTrialManager.instance.SetOnTrial(OnTrialType.人物, m_roleIndex);

                RoleManager.instance.ICurrentID = m_roleAttr.Iitem.itemId;
                DataController.instance.SaveGameData();

                ChallengeManager.SelectRoleIndex = m_roleIndex;
                ReadyFight();
            });
        }

    }
    public PromotionBtn promotionBtn;
    #endregion

}
