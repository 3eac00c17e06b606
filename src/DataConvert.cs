/*
 * Moves save data kept directly in PlayerPrefs into the item, experience and pet managers and into
 * PlayerUtils, gated by flags persisted through PlayerUtils. Awake publishes the component as the
 * static instance, so callers can use it only after that runs. DoConvertData is the main entry
 * point. It runs the full migration or the experience-only merge, then the VIP item sync and the
 * monthly gift migration, each only while its flag is pending, and clears each flag after its
 * step. AchievementDataConvert and PlayerNickNameConvert are separate public steps that callers
 * invoke themselves.
 */
using UnityEngine;

public class DataConvert : MonoBehaviour {

    public static DataConvert instance;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 数据转换标志位
    /// </summary>
    public bool Is_NeedConvert
    {
        get
        {
            // A stored 0 means the conversion is still pending. The setter writes 1 for false and
            // 0 for true, so after it is set false the getter returns false.
            return PlayerUtils.GetInt("DATACONVERT") == 0 ? true : false;
        }
        set
        {
            PlayerUtils.Save("DATACONVERT", value == false ? 1 : 0);
        }
    }

    /// <summary>
    /// 旧经验转换标志位
    /// </summary>
    public bool Is_NeedConvertExp
    {
        get
        {
            // Uses the same encoding as Is_NeedConvert (0 pending, 1 done) under its own key.
            return PlayerUtils.GetInt("EXPCONVERT") == 0 ? true : false;
        }
        set
        {
            PlayerUtils.Save("EXPCONVERT", value == false ? 1 : 0);
        }
    }

    /// <summary>
    /// 角色名转换标记位
    /// </summary>
    public bool Is_NeedConvertNickName
    {
        get
        {
            return PlayerUtils.GetInt("NAMECONVERT") == 0 ? true : false;
        }
        set
        {
            // PlayerNickNameConvert writes this false after copying the name.
            PlayerUtils.Save("NAMECONVERT", value == false ? 1 : 0);
        }
    }
    //数据转换
    public void DoConvertData()
    {
        // The full conversion also copies experience, so when it runs the experience flag is
        // cleared too and ExpConvert is skipped. Both flags are cleared only after ConvertData
        // returns, so an exception leaves them pending.
        if (Is_NeedConvert)
        {
            ConvertData();
            Is_NeedConvert = false;
            Is_NeedConvertExp = false;
        }
        else
        {
            // Experience-only path: the full migration is already marked done, but the experience
            // flag is still pending.
            if(Is_NeedConvertExp)
            {
                //只需要转换怪兽经验数据
                ExpConvert();
                Is_NeedConvertExp = false;
            }
            else
            {
                Is_NeedConvertExp = false;
            }
                
        }
        //vip数据转换
        if (Is_NeedConvertVip)
        {
            ConvertVipData();
        }
        // The flag is set to done only after the gift migration returns.
        if (Is_MonthGiftConvert)
        {
            GiftCMPayMonthlyUI.MonthGiftDataConvert();
            Is_MonthGiftConvert = false;
        }
    }
    /// <summary>
    /// Merges old per-role experience into ExpManager and keeps whichever record is further along.
    /// The old record wins on a higher level, or on an equal level with more experience. Example:
    /// old level 3 with 50 against current level 3 with 40 saves the old pair, while old level 2
    /// against current level 3 saves nothing.
    /// </summary>
    private void ExpConvert()
    {
        int roleCount = RoleManager.instance.RoleCount;
        Item item;
        int expValue = 0;
        int levelValue = 0;
        int roleExp = 0;
        int roleLevel = 0;
        for (int i = 0; i < roleCount; i++)
        {
            // Role items use ids from 100 upward, matched by index to the old keys; for example,
            // role 2 is item 102 with keys roleExp2 and roleLevel2.
            item = ItemManager.instance.GetItem(100 + i);
            //经验
            expValue = PlayerPrefs.GetInt("roleExp" + i, 0);
            //等级
            levelValue = PlayerPrefs.GetInt("roleLevel" + i, 0);
            roleExp = ExpManager.instance.GetRoleExp(item.itemId);
            roleLevel = ExpManager.instance.GetRoleExpLevel(item.itemId);
            if (levelValue > roleLevel)
            {
                ExpManager.instance.SaveRoleExp(item.itemId, expValue);
                ExpManager.instance.SaveRoleExpLevel(item.itemId, levelValue);
            }
            else if (levelValue == roleLevel)
            {
                // Experience and level are saved together so they stay a matching pair.
                if (expValue > roleExp)
                {
                    ExpManager.instance.SaveRoleExp(item.itemId, expValue);
                    ExpManager.instance.SaveRoleExpLevel(item.itemId, levelValue);
                }
            }
        }
    }
    /// <summary>
    /// Full migration from old keys: roles, pets, shoes, then stock amounts and the isGuide value.
    /// The stock amounts are passed to AddItem as amounts added on top of the current counts, not
    /// assigned as counts.
    /// </summary>
    void ConvertData()
    {
        int roleCount = RoleManager.instance.RoleCount;
        Item item;
        for (int i = 0; i < roleCount; i++)
        {
            item = ItemManager.instance.GetItem(100 + i);
            if (PlayerPrefs.GetInt("boughtRole" + i, 0) >= 1)
            {
                // Passes 1 minus the current count. For example, count 0 gives +1 and count 2
                // gives -1, so an owned item ends with a count of one.
                ItemManager.instance.AddItem(item.itemId, 1 - item.Count);
                // The old curLife value becomes the item level, and it defaults to 1 when the key
                // is missing.
                ItemManager.instance.UpgradeItemTo(item.itemId, PlayerPrefs.GetInt("curLife" + i, 1));
            }
            //经验
            ExpManager.instance.SaveRoleExp(item.itemId, PlayerPrefs.GetInt("roleExp" + i, 0));
            //等级
            ExpManager.instance.SaveRoleExpLevel(item.itemId, PlayerPrefs.GetInt("roleLevel" + i, 0));
        }
        // roleCount is reused here as the pet count and later as the shoe count.
        roleCount = PetManager.instance.PetCount;
        HatchState hatchState = HatchState.未购买;
        for (int i = 0; i < roleCount; i++)
        {
            // Pet items use ids from 31 upward, while their old keys are numbered from 1; for
            // example, pet index 0 is item 31 with keys IsCollected1 and Level1.
            item = ItemManager.instance.GetItem(31 + i);
            // Old pet values are strings stored through MD5Code. Each is decoded and parsed with
            // int.Parse, which throws on text that is not an integer. The default is the encoded
            // text 0, so a missing key reads as 0.
            if (int.Parse(MD5Code.Decode(PlayerPrefs.GetString("IsCollected" + (i + 1), MD5Code.Encode("0")))) >= 1)
            {
                ItemManager.instance.AddItem(item.itemId, 1 - item.Count);
                // Old pet levels count from 0, hence the +1; for example, old Level 2 becomes item
                // level 3.
                ItemManager.instance.UpgradeItemTo(item.itemId, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Level" + (i + 1), MD5Code.Encode("0")))) + 1);
                // PetManager derives the hatch state from old-version data, and it is then saved
                // under the new scheme.
                hatchState = PetManager.instance.GetPetHatchStateForOldVersion(item.itemId);
                PetManager.instance.SavePetHatchState(item.itemId, hatchState);
            }
            PetManager.instance.SavePetHatchHoneyNum(item.itemId, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("HatchHoneyUsed" + (i + 1), MD5Code.Encode("0")))));
            PetManager.instance.SavePetUpgradeAppleNum(item.itemId, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("UpGradeAppleUsed" + (i + 1), MD5Code.Encode("0")))));
            // A pet in the first hatching stage carries its old timer over, copied from TimeCount1
            // plus the pet number into PET_HATCH_START plus the same number.
            if (hatchState == HatchState.正在孵化第一阶段)
            {
                PlayerUtils.Save("PET_HATCH_START" + (i + 1), MD5Code.Decode(PlayerPrefs.GetString("TimeCount1" + (i + 1))).ToString());
            }
        }
        // Shoe items use ids from 1500 upward. Old shoe levels count from 0, so the +1 below maps
        // old level 0 to item level 1.
        roleCount = ShoesManager.instance.m_ShoesConut;
        for (int i = 0; i < roleCount; i++)
        {
            item = ItemManager.instance.GetItem(1500 + i);
            if (PlayerPrefs.GetInt("shoes_unlock_id_" + i, 0) >= 1)
            {
                ItemManager.instance.AddItem(item.itemId, 1 - item.Count);
                ItemManager.instance.UpgradeItemTo(item.itemId, PlayerPrefs.GetInt("shoes_level_id_" + i, 0) + 1);
            }
        }
        //金币
        ItemManager.instance.AddItem(2, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("coinReg", MD5Code.Encode("1000")))));
        //钻石
        ItemManager.instance.AddItem(1, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("diamondReg", MD5Code.Encode("20")))));
        //苹果
        ItemManager.instance.AddItem(9, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("foodAppleReg", MD5Code.Encode("0")))));
        //蜂蜜
        ItemManager.instance.AddItem(10, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("foodHoneyReg", MD5Code.Encode("5")))));
        //磁铁
        ItemManager.instance.AddItem(20, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("magnetNumReg", MD5Code.Encode("1")))));
        //头盔
        ItemManager.instance.AddItem(3, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("helmetNumReg", MD5Code.Encode("0")))));
        //起飞
        ItemManager.instance.AddItem(8, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("startFlyerNumReg", MD5Code.Encode("1")))));
        
        //筸币奖励
        ItemManager.instance.AddItem(4, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("playtimeDoubleCoinNumReg", MD5Code.Encode("0")))));
        //桃子
        ItemManager.instance.AddItem(6, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("peachReg", MD5Code.Encode("0")))));
        //瓜
        ItemManager.instance.AddItem(5, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("melonReg", MD5Code.Encode("0")))));
        // Copies the isGuide value read from PlayerPrefs into PlayerUtils under the same name, or
        // 0 if it is absent.
        PlayerUtils.Save("isGuide", PlayerPrefs.GetInt("isGuide", 0));
    }
    /// <summary>
    /// 成就数据转换
    /// </summary>
    public void AchievementDataConvert()
    {
        // Each counter is read from PlayerPrefs, decoded through MD5Code, parsed and saved through
        // PlayerUtils under the same key, so a missing key becomes 0. This method neither checks
        // nor clears any flag.
        PlayerUtils.Save("achievement_totalCollecetCoin", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalCollecetCoin", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_totalDistance", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalDistance", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_petEggTotalDistance", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_petEggTotalDistance", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_totalKickCount", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalKickCount", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_totalKillBossCount", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalKillBossCount", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_totalPlayGameCount", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalPlayGameCount", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_totalScore", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalScore", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_totalUseItemCount", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalUseItemCount", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_achievementPoint", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_achievementPoint", MD5Code.Encode("0")))));
        PlayerUtils.Save("achievement_totalSinglePkCount", int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_totalSinglePkCount", MD5Code.Encode("0")))));
        // Completion flags are indexes 0 to 29 and reward flags are indexes 0 to 5, each copied
        // the same way as the counters.
        int completeCount = 30;
        for (int i = 0; i < completeCount; i++)
        {
            PlayerUtils.Save("achievement_complete" + i, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_complete" + i, MD5Code.Encode("0")))));
        }
        int rewardCount = 6;
        for (int i = 0; i < rewardCount; i++)
        {
            PlayerUtils.Save("achievement_gotReward" + i, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("achievement_gotReward" + i, MD5Code.Encode("0")))));
        }
    }

    /// <summary>
    /// 玩家昵称转换
    /// </summary>
    public void PlayerNickNameConvert()
    {
        // Reads the old name and unescapes it. A missing key falls back to an escaped empty
        // default.
        string nickName = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", WWW.EscapeURL("")));
        // An empty result leaves the current ChallengeManager nickname unchanged.
        if (!string.IsNullOrEmpty(nickName))
        {
            ChallengeManager.instance.m_PlayerNickName = nickName;
        }
        // The flag is cleared whether or not a name was found, and the method does not check it
        // first.
        Is_NeedConvertNickName = false;
    }

    /// <summary>
    /// Private flag for the VIP item sync, with the same encoding (0 pending, 1 done).
    /// </summary>
    bool Is_NeedConvertVip
    {
        get
        {
            return PlayerUtils.GetInt("DATACONVERT_VIP") == 0 ? true : false;
        }
        set
        {
            PlayerUtils.Save("DATACONVERT_VIP", value == false ? 1 : 0);
        }
    }

    /// <summary>
    /// Syncs item 803 with VIP_LEVEL. Level 0 removes the item's whole count and sets item level 0.
    /// Any other level adds one and sets item level 1. For example, a count of 2 at VIP_LEVEL 0
    /// passes -2.
    /// </summary>
    void ConvertVipData()
    {
        int vipLevel = PlayerUtils.GetInt("VIP_LEVEL");
        Item payVipItem = ItemManager.instance.GetItem(803);
        if (vipLevel == 0)
        {
            ItemManager.instance.AddItem(payVipItem.itemId, -payVipItem.Count);
            ItemManager.instance.UpgradeItemTo(payVipItem.itemId, 0);
        }
        else
        {
            ItemManager.instance.AddItem(payVipItem.itemId, 1);
            ItemManager.instance.UpgradeItemTo(payVipItem.itemId, 1);
        }
        // Clearing the flag here means the sync runs once until the flag is reset.
        Is_NeedConvertVip = false;
    }

    /// <summary>
    /// Flag for the monthly gift migration run by DoConvertData. It is public, so other code can
    /// read or reset it.
    /// </summary>
    public bool Is_MonthGiftConvert
    {
        get
        {
            return PlayerUtils.GetInt("MONTHGIFTCONVERT") == 0 ? true : false;
        }
        set
        {
            PlayerUtils.Save("MONTHGIFTCONVERT", value == false ? 1 : 0);
        }
    }


}
