/*
 * Implements PriviVelInf, the set of calls the run engine makes into the game: each method reads
 * or changes state held by singleton managers (PropManager, PetManager, RoleManager, ItemManager,
 * DataController) or drives UI panels such as GameUI. Query methods return false or 0 when a
 * guarded singleton is missing, while many action methods call their singleton with no null check
 * and need it already created. The death flow spans several methods: ShowPreDieUI may route to
 * ClickResurrectionUI or to ShowDieUI. ShowDieUI then picks a revive or result panel from
 * DataController.singleSurvivalCount, which OnSusuivalSuccuss increments and ResumeGame follows
 * once play restarts.
 */
using UnityEngine;

/* 
 * 引擎访问游戏的接口实现类
 * 
 * 美术元素(SpriteNode) 需使用 Path_tween 动画
 *  
 * */
public class PriviVelInfimpl : PriviVelInf
{
    /// <summary>
    /// Forwards to AchievementManager.instance with no null check, so that singleton must exist
    /// whenever a boss is defeated.
    /// </summary>
    public void DefeatBoss()
    {
        //杀死Boss数
        AchievementManager.instance.defeatBoss();
    }

    /// <summary>
    /// 宠物穿戴
    /// </summary>
    /// <param name="_callback"></param>
    /// <returns></returns>
    public bool InitFairy(LoadModelCallback _callback)
    {
        // A pet id of 0 or less means no pet is equipped.
        if (PetManager.instance.cur_PetId <= 0)
            return false;
        // The attribute is looked up only after the id check and is used without a null check.
        PetAttr petAttr = PetManager.instance.GetPetAttribute(PetManager.instance.cur_PetId);
        // A pet is shown only once it reaches PetManager.m_PetEquipLevel.
        if (petAttr.Iitem.Level < PetManager.m_PetEquipLevel)
            return false;
        // The loader is picked by the pet id prefix ItemIDCustom.PetIDCustom, and the model is
        // loaded by the pet's item id.
        ModelInfoItem modelInfoItem = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PetIDCustom).loadModle(petAttr.Iitem.itemId);
        // The callback runs only when a model object was loaded, receiving the item id as a
        // string; the return value tells the caller whether the pet was delivered.
        if (modelInfoItem.modelObj != null)
        {
            _callback(petAttr.Iitem.itemId.ToString(), modelInfoItem.modelObj);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 暂停页面是否激活
    /// </summary>
    /// <returns></returns>
    public bool PauseUIActiveSelf()
    {
        // With no PauseUI created the page counts as inactive; activeInHierarchy is also false
        // when a parent object is disabled.
        if (PauseUI.instance != null)
        {
            return PauseUI.instance.gameObject.activeInHierarchy;
        }
        return false;
    }

    /// <summary>
    /// 无敌防护状态
    /// </summary>
    /// <returns></returns>
    public bool IsHelmet()
    {
        // Reads the shield flag of the prop state; a missing PropManager is logged and treated as
        // no shield.
        if (PropManager.instance != null)
        {
            return PropManager.instance.m_PropUseState.isShield;
        }
        else
        {
            Debug.LogError("wrong");
            return false;
        }
    }
    /// <summary>
    /// Reads a pet-skill shield flag kept on GameUI, separate from the prop shield in IsHelmet, and
    /// needs GameUI.instnce to exist.
    /// </summary>
    public bool IsFairyHelmet()
    {
        return GameUI.instnce.is_PetSkillShield;
    }
    public void GuideUIHide()
    {
        if (GuideUI.instance != null)
        {
            GuideUI.instance.HidePage();
        }
    }
    /// <summary>
    /// Show is static and works before any GuideUI instance exists, whereas GuideUIHide and
    /// GuideUISetData do nothing until one does.
    /// </summary>
    public void GuideUIShow(global::Gesture gesture)
    {
        GuideUI.Show(gesture);
    }
    public void GuideUISetData(int type, int targetPath)
    {
        if (GuideUI.instance != null)
        {
            GuideUI.instance.SetData(type, targetPath);
        }
    }
    public bool IsGuide()
    {
        // is_Guide is a static flag shared across the game; SetIsGuideValue writes it and
        // UseHelmetProp reads it.
        return GameUI.is_Guide;
    }
    public bool IsDoubleCoin()
    {
        if (PropManager.instance != null)
        {
            return PropManager.instance.m_PropUseState.isDoubleCoin;
        }
        else
        {
            Debug.LogError("wrong");
            return false;
        }
    }
    /// <summary>
    /// This reads the same isDoubleCoin state as IsDoubleCoin.
    /// </summary>
    public bool IsPlaytimeDoubleCoin()
    {
        if (PropManager.instance != null)
        {
            return PropManager.instance.m_PropUseState.isDoubleCoin;
        }
        else
        {
            Debug.LogError("wrong");
            return false;
        }
    }
    public bool IsMagnet()
    {
        if (PropManager.instance != null)
        {
            // The field is named isMagent in the prop state.
            return PropManager.instance.m_PropUseState.isMagent;
        }
        else
        {
            Debug.LogError("wrong");
            return false;
        }
    }
    /// <summary>
    /// Example: with a PropManager whose state has every flag false, DoubleCoin returns 0, while
    /// Magnet still asks PropManager.GetPropTime.
    /// </summary>
    public float GetPropTime(PropType _type)
    {
        // With no PropManager this returns the full double-coin duration for every prop type.
        if (PropManager.instance == null)
        {
            return PropManager.MaxDoublecoinTime;
        }
        if (_type == PropType.DoubleCoin)
        {
            // A missing prop state yields 0 before any flag is read.
            if (PropManager.instance.m_PropUseState == null)
            {
                return 0;
            }
            // Double-coin time reads 0 unless at least one prop effect is active.
            if (!PropManager.instance.m_PropUseState.isDoubleCoin
                && !PropManager.instance.m_PropUseState.isStartFly
                && !PropManager.instance.m_PropUseState.isFreeShield
                && !PropManager.instance.m_PropUseState.isShield
                && !PropManager.instance.m_PropUseState.isMagent)
            {
                return 0;
            }
        }
        // All other prop types, and DoubleCoin while any effect is active, take the time straight
        // from PropManager.
        return PropManager.instance.GetPropTime(_type);
    }
    public void StartDoubleCoin()
    {
        if (PropManager.instance != null)
        {
            // Same call as the DoubleCoin case of GetProp, but no progress bar is shown here.
            PropManager.instance.UseDoubleCoin(true, true);
        }
        else
        {
            Debug.LogError("wrong");
        }
    }
    public void StartFlyer()
    {
        // Calls PropManager.instance with no null check.
        PropManager.instance.OnStartFly();
    }
    public void CollectProp(PropType propType)
    {
    }
    public void PlayScoreAni()
    {
        GameUI.instnce.PlayScoreAni();
    }
    public void AddLotteryNum(int num)
    {
    }
    public void AttackObstacle(ItemType itemType)
    {
    }
    public void KickAnimal()
    {
        //踢动物数
        AchievementManager.instance.kickAnimal();
    }
    public void PlayBoxAni()
    {
        GameUI.instnce.PlayBoxAnim();
    }
    public void AddSlideObstacle()
    {
    }
    public void DestroyHelmet()
    {
        if (PropManager.instance != null)
        {
            // Ending the shield is skipped silently when PropManager is missing.
            PropManager.instance.OnDestroyShield();
        }
    }
    public void LoadSceneAsset()
    {
        if (LoadingUI.instance != null)
        {
            // Tells the loading screen that scene assets are ready; nothing happens if no
            // LoadingUI exists.
            LoadingUI.instance.OnLoadComplete();
        }
    }
    public void ShowMainUI()
    {
        // The camera move is started before the main UI is shown.
        DemoSceneManager.Instance.CameraMoveFar();
        MainUI.Show(true);
    }
    public void ScenePassed(int themeId)
    {
    }

    public GameObject CreateRole()
    {
        // The role model is loaded by the current role item id through the RoleIDCustom loader,
        // and its modelObj is returned as is, with no null check, unlike InitFairy.
        GameObject roleModelObj = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.RoleIDCustom).loadModle(RoleManager.instance.cur_RoleId, false, 0, true).modelObj;
        return roleModelObj;
    }

    public int GetRoleId()
    {
        // Converts the role item id back to the zero-based role index. For example, 103 gives 3.
        return RoleManager.instance.cur_RoleId - 100;
    }

    public void ShowGameRunUI()
    {
        GameUI.Show();
    }

    public void InitGameRunUIData()
    {
    }

    /// <summary>
    /// 猴王
    /// </summary>
    /// <returns></returns>
    public bool IsMonkeyKing()
    {
        // Role item 103 is the one this check treats as the monkey king.
        return RoleManager.instance.cur_RoleId == 103;
    }

    public int GetCurLife()
    {
        // The life count is the current role item's Level, the same value GetCurLevel returns.
        return ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Level;
    }

    public void AddCurRoleLife()
    {
    }

    public void playPathTween(Transform trans)
    {
        // The Transform must carry a Path_tween component; the path is run with a duration of 1.
        trans.GetComponent<Path_tween>().startPathDuration(1);
    }

    public int GetCurLevel()
    {
        return ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Level;
    }

    public void SetAwardDis(int awardDis)
    {
    }

    public void SetSingleSurvivalCount(int singleSurvivalCount)
    {
        // Overwrites the per-run survival count that OnSusuivalSuccuss increments and ShowDieUI
        // compares.
        DataController.instance.singleSurvivalCount = singleSurvivalCount;
    }

    public void LevelInit()
    {
        ItemDropMgr.LevelInit();
    }

    public void ResetPlayInfo()
    {
    }

    public void DisableAll()
    {
        // Stops every prop effect through PropManager with no null check.
        PropManager.instance.StopAll();
    }

    public void AddDeadNum()
    {
    }

    /// <summary>
    /// True when the equipped pet can currently use skill id 2.
    /// </summary>
    public bool IsSurrection()
    {
        // Same no-pet guard as InitFairy; the pet level is not checked here.
        if (PetManager.instance.cur_PetId <= 0)
            return false;
        PetAttr petAttr = PetManager.instance.GetPetAttribute(PetManager.instance.cur_PetId);

        // The list is searched for skill id 2; a null or empty list yields false.
        System.Collections.Generic.List<int> skillIdList = petAttr.GetPetCanUseSkillIdList();
        if (skillIdList != null && skillIdList.Count > 0)
        {
            for (int i = 0; i < skillIdList.Count; i++)
            {
                if (skillIdList[i] == 2)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void OnSusuivalSuccuss()
    {
        // Updates both the per-run count and the persisted Survival statistic by one;
        // AddSusuivalCount touches only the persisted one.
        DataController.instance.singleSurvivalCount++;
        GameDataManager.addVal(G_DataType.Survival, 1);
    }

    public void ShowPreDieUI(bool isShowCount = false)
    {
        // The flag is cleared on every call, so a value set during an earlier death cannot carry
        // over.
        DataController.instance.isShowNewResurrectionUI = false;
        // The new resurrection screen applies only while pay item 37 has never been bought
        // successfully.
        if (DataController.instance.isOpenClickResurrection && PaymentManager.instance.GetPaySuccessTimes(37) <= 0)
        {
            DataController.instance.isShowNewResurrectionUI = true;
        }
        // A role level of 1 or less always falls through to the normal death flow.
        if (DataController.instance.isShowNewResurrectionUI && ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId).Level > 1 && DataController.instance.IsShowDeadGiftBox(DataController.instance.newReeurrectionTimes))
        {
            // GameUI is hidden before the click-resurrection panel opens, as ShowDieUI does for
            // its panels.
            GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GameUI", false);
            ClickResurrectionUI.Show();
        }
        else
        {
            ShowDieUI(isShowCount);
        }

    }
    public void ShowDieUI(bool isShowCount = false)
    {
        // GameUI is hidden on every path; ResumeGame shows it again.
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GameUI", false);
        if (CompetitionUI.Is_JoinCompetition)
        {
            // In a competition, isShowCount skips the revive offer and goes straight to the
            // competition result.
            if (isShowCount)
            {
                CompetitionResultUI.Show();
                return;
            }
            // In a competition, revive is offered only below 10 survivals. Outside a competition
            // the limit is 30, and the comparison there is inclusive.
            if (DataController.instance.singleSurvivalCount < 10)
            {
                ResurrectionUI.Show();
            }
            else
            {
                CompetitionResultUI.Show();
            }
        }
        else
        {
            // Example: a count of 30 still shows ResurrectionUI and 31 shows ResultUI, while in a
            // competition a count of 10 already shows CompetitionResultUI.
            if (DataController.instance.singleSurvivalCount <= 30)
            {
                ResurrectionUI.Show();
            }
            else
                ResultUI.Show();
        }
    }
    public void ResumeGame()
    {
        // Re-activates the GameUI panel hidden by the death flow before the state is set back to
        // Running.
        GameHelper.GetPanelCustom(UIManager.instance, "currentUI/GameUI").SetActive(true);
        Master.gameState = GameState.Running;
        // Only the BossFly mode is restored from the mode saved before death.
        if (Master.preGameMode == GameMode.BossFly) 
            Master.gameMode = Master.preGameMode;
        // Background music continues from where it stopped rather than restarting.
        MusicManager.self.ContinueBackMusic();
    }

    public void AddSusuivalCount()
    {
        GameDataManager.addVal(G_DataType.Survival, 1);
    }

    public void StartMagnet()
    {
        // Same steps as the Magnet case of GetProp: start the magnet, then show its progress bar.
        PropManager.instance.UseMagnet(true, true);
        GameUI.instnce.IsShowPropProgress(PropType.Magnet, true);
    }
    public void OnHurt()
    {
        GameUI.instnce.onHurt();
    }

    public void SetIsGuideValue(bool isGuide)
    {
        GameUI.is_Guide = isGuide;
    }

    public void ShowPanelGuideUI()
    {
    }

    public void ShowStartGameUI()
    {
        if (GameUI.instnce != null)
        {
            // Only sets the start-fly flag on GameUI when it exists; no panel is opened here.
            GameUI.instnce.is_PushStartFly = true;
        }
            
    }

    public bool IsDropBox()
    {
        return ItemDropMgr.IsDropBox();
    }

    public GameObject GetSkill(string _skillTag)
    {
        GameObject skillObj = new GameObject("obj");
        return skillObj;
    }

    public bool IsCreatePuzzle()
    {
        // Map count comes from BearUIManager's mInf; with 10 maps or fewer no puzzle is created.
        if (BearUIManager.getInstance().mInf.GetTotalMapCount() > 10)
        {
            // Once there are more than 10 maps, Range(0, 100) <= 5 covers 6 of 100 values, so a
            // puzzle spawns about 6% of the time.
            if (Random.Range(0, 100) <= 5)
            {
                return true;
            }
        }
        return false;
    }

    public void GetProp(PropType type)
    {
        // Prop types not listed here are ignored.
        switch(type)
        {
            case PropType.Magnet:
                //磁铁
                PropManager.instance.UseMagnet(true, true);
                GameUI.instnce.IsShowPropProgress(PropType.Magnet, true);
                break;
            case PropType.Helmet:
                // The helmet passes false as the first argument, unlike the magnet and double-coin
                // calls.
                PropManager.instance.UseShield(false,true);
                GameUI.instnce.IsShowPropProgress(PropType.Helmet, true);
                break;
            case PropType.DoubleCoin:
                //双倍钱币
                PropManager.instance.UseDoubleCoin(true, true);
                GameUI.instnce.IsShowPropProgress(PropType.DoubleCoin, true);
                break;
            case PropType.StartFlyer:
                //飞行器
                PropManager.instance.OnStartFly();
                break;
        }
    }

    public bool IsChangeBody()
    {
        // Item 37's level is compared with horseChangeLevel.
        return ItemManager.instance.GetItem(37).Level >= DataController.instance.horseChangeLevel;
    }

    public void SetGameDistances()
    {
    }

    public void showLimitTime(float time)
    {
        // The countdown is skipped when GameUI is missing.
        if (GameUI.instnce != null)
            GameUI.instnce.ShowCompetitionCountDown(time);
    }

    public bool isJoinCompetition()
    {
        // A competition counts here only while RoleUI is in EndLess mode; IsCompetitionMode2
        // checks the competition flag alone.
        return (CompetitionUI.Is_JoinCompetition && RoleUI.instance.CurrentModel == GAME_TYPE.EndLess);
    }

    public void activtyActivity()
    {
    }

    public void ShowMagnetHint()
    {
        GameUI.instnce.PlayMagnetAnim();
    }

    public void ShowHelmetHint()
    {
        GameUI.instnce.PlayShieldAnim();
    }

    public void StopHelmetHint()
    {
        GameUI.instnce.StopHelmetHint();
    }

    public void UseHelmetProp()
    {
        if (GameUI.instnce != null)
        {
            // Item 3's count decides whether the shield may be used outside the tutorial.
            Item item = ItemManager.instance.GetItem(3);
            // During the tutorial the shield can be used with no helmets owned.
            if (item.Count > 0 || GameUI.is_Guide)
            {
                GameUI.instnce.OnClickShield();
            }
            else
            {
                // Outside the tutorial with no items owned, an alert tip is shown instead of using
                // the shield.
                UIManager.instance.showAlertTip("请购买安全帽!");
            }
        }
    }

    public void GetHighScoreItem(int type)
    {
    }

    public void AddPlayerRedEnvelope(int count)
    {
    }


    public bool IsCompetitionMode2()
    {
        return CompetitionUI.Is_JoinCompetition;
    }
    /// <summary>
    /// 钢板鞋部分
    /// </summary>
    public bool IsShoesUnlock()
    {
        // The current role's shoes are unlocked once at least one of its shoesID item is owned.
        RoleAttr roleAttr = RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId);
        Item item = ItemManager.instance.GetItem(roleAttr.shoesID);
        return item.Count > 0 ? true : false;
    }

    public bool IsShoesUnlock(int shoesId)
    {
        // Same ownership test for an explicitly given shoe id.
        Item item = ItemManager.instance.GetItem(shoesId);
        return item.Count > 0 ? true : false;
    }

    public string ShoesTransName()
    {
        return "";
    }

    public string ShoesTransNameOld()
    {
        return "";
    }

    public GameObject GenerateShoeEffect()
    {
        // Returns the effect for the current role's shoes whether or not they are unlocked.
        RoleAttr roleAttr = RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId);
        return ShoesManager.instance.GetShoesEffect(roleAttr.shoesID);
    }

    /// <summary>
    /// A shoe can show once only while the current role's shoes are still locked.
    /// </summary>
    public bool IsCurShoesCanShowOnce()
    {
        bool isShow = false;
        if (!IsShoesUnlock())
        {
            if (ShoesManager.instance.IsShoeCanShowOnce())
            {
                isShow = true;
            }
        }

        return isShow;
    }

    public void GetShoesShowTip()
    {
        GameUI.instnce.GetShoesShowTip();
    }

    public void SetShoesShowAndHide(GameObject obj, bool isShow)
    {
        // Objects without RoleModelAnimationControl are left unchanged.
        RoleModelAnimationControl modelAnimationControl = obj.GetComponent<RoleModelAnimationControl>();
        if(modelAnimationControl != null)
        {
            modelAnimationControl.IsShowShoes(isShow);
        }
    }

    public void SetShoesInGameId()
    {
    }

    //冬日派对部分接口
    public bool IsShowSnowMan()
    {
        // The short-circuit makes a missing WinterPartyManager mean no snowman; IsShowWater and
        // IsShowFertilize follow the same pattern.
        return WinterPartyManager.instance != null && WinterPartyManager.instance.IsShowSnowMan();
    }

    public void PlayerGetSnowMan()
    {
        // The pickup is shown only when GameUI exists, as with water and fertilizer below.
        if (GameUI.instnce != null)
        {
            GameUI.instnce.PlayerGetSnowMan();
        }
    }

    public bool IsShowWater()
    {
        return WinterPartyManager.instance != null && WinterPartyManager.instance.IsShowWater();
    }

    public void PlayerGetWater()
    {
        if (GameUI.instnce != null)
        {
            GameUI.instnce.PlayerGetWater();
        }
    }

    public bool IsShowFertilize()
    {
        return WinterPartyManager.instance != null && WinterPartyManager.instance.IsShowFertilize();
    }

    public void PlayerGetFertilize()
    {
        if (GameUI.instnce != null)
        {
            GameUI.instnce.PlayerGetFertilize();
        }
    }
}
