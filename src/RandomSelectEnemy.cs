/*
 * Builds one AI opponent for a PK match in a fixed sequence: it picks a role id and a rank group,
 * rolls the AI level, then rolls skin, wing, weapon and pet, and finally combines the chosen
 * pieces into stored attack, blood, defense and crit values. Results are not returned; they are
 * shared through static ChallengeManager fields and DataSaveManger keys. Later steps read what
 * earlier ones wrote, such as the saved role id and the enemyRoleAttr field, and
 * RandomSelectEnemyRank runs them in the order they need.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class RandomSelectEnemy {

    private static RandomSelectEnemy _instance;
    /// <summary>
    /// The instance is created on first access and reused after that.
    /// </summary>
    public static RandomSelectEnemy instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RandomSelectEnemy();
            }
            return _instance;
        }

    }
    /// <summary>
    /// Set by RandomSelectEnemyRank. The weapon and wing pickers read it, so calling them before
    /// the first rank pick leaves it null.
    /// </summary>
    private RoleAttr enemyRoleAttr = null;
    public void RandomSelectEnemyRank()
    {
        List<RankLevel> rankList = RankLevelManager.instance.GetRankLevelList();
        List<RoleAttr> roleTypeList = RoleManager.instance.GetRoleAttrs();
        int IDSelect;
        RankLevel myRankLevel = ChallengeManager.EnemyRank;
        // From the second game on, the role is random. The first game always uses role 2 and
        // leaves LastEnemy as it was.
        if (ChallengeManager.PKGameTimes > 1)
        {
            // The int form of Random.Range excludes its upper bound. Ranks with NeedScore below 10
            // draw roles 0 to 2, and other ranks draw roles 3 to Count-1.
            if (myRankLevel.NeedScore < 10)
            {
                IDSelect = Random.Range(0, 3);
            }
            else
            {
                IDSelect = Random.Range(3, roleTypeList.Count);
            }
            // A repeat of the previous opponent is shifted by one and wrapped inside its band. A
            // draw of 0-4 shifts down and 5-9 shifts up, so each direction has equal odds. For
            // example, a low-band 2 becomes 3 and wraps to 0, and with six roles a high-band 3
            // shifted down to 2 wraps to 5.
            if (IDSelect == ChallengeManager.LastEnemy)
            {
                int plusORmin = Random.Range(0, 10);
                if (plusORmin > 4)
                {
                    IDSelect++;
                }
                else
                {
                    IDSelect--;
                }
                if (myRankLevel.NeedScore < 10)
                {
                    if (IDSelect >= 3)
                    {
                        IDSelect = 0;
                    }
                    else if (IDSelect < 0)
                    {
                        IDSelect = 2;
                    }
                }
                else
                {
                    if (IDSelect > roleTypeList.Count - 1)
                    {
                        IDSelect = 3;
                    }
                    else if (IDSelect < 3)
                    {
                        IDSelect = roleTypeList.Count - 1;
                    }
                }
                ChallengeManager.LastEnemy = IDSelect;
            }
            else
            {
                ChallengeManager.LastEnemy = IDSelect;
            }
        }
        else
        {
            IDSelect = 2;
        }

        // Saved before the equipment rolls, because the skin picker and RecordAIBlood read the id
        // back from this key.
        DataSaveManger.instance.SetVal(GameData_Type.PK_AIID, IDSelect);   //  选择好ID
        enemyRoleAttr = RoleManager.instance.getRoleAttr(IDSelect);


        RankGroup rankGroup;
        //  ★  等级
        if (ChallengeManager.PKGameTimes > 1)
        {
            rankGroup = RankGroupManager.instance.GetRankGroupByID(myRankLevel.RankID);
        }
        else
        {
            rankGroup = RankGroupManager.instance.GetRankGroupFirstTwoTimes();

        }
        Debug.LogError("rankGroup: " + rankGroup.ID);
        RandomEnemyLevel(rankGroup);

        //  ★  随机选择  皮肤  羽翅  武器  宠物
        RandomSelectEnemySkin(rankGroup);
        RandomSelectEnemyWing(rankGroup);
        RandomSelectEnemyWeapon(rankGroup);
        RandomSelectPet(rankGroup);

        // Must run last, because it reads the level, weapon, wing and skin results written by the
        // calls above.
        RecordAIBlood();  //  记录一下血量
    }


    //  ★  =================================等级详细处理======================================  ★

    public void RandomEnemyLevel(RankGroup _rankGroup)
    {
        // Unlike the other rolls, this one has no +1, so RoleMaxLevel itself is never drawn unless
        // it equals RoleMinLevel.
        int _level = Random.Range(_rankGroup.RoleMinLevel, _rankGroup.RoleMaxLevel);
        ChallengeManager.AILevel = _level;
    }

    //  ★  =================================武器详细处理======================================  ★

    /// <summary>
    /// 选择武器
    /// </summary>
    public void RandomSelectEnemyWeapon(RankGroup _rankGroup)
    {

        int evolutionIndex = 0;
        evolutionIndex = Random.Range(_rankGroup.WeaponMinEvolution, _rankGroup.WeaponMaxEvolution + 1);

        EquipmentConfig config = EquipmentManage.instance.getEquipmentByItemID(enemyRoleAttr.weaponID + evolutionIndex);

        // Each evolution step adds 10 to the rolled level and 1 to the item id. For example, with
        // weaponID 100, evolution 2 and a rolled level of 5, the AI gets weapon 102 at level 25.
        ChallengeManager.AIWeaponLevel = Random.Range(_rankGroup.WeaponMinLevel, _rankGroup.WeaponMaxLevel + 1) + (10 * evolutionIndex);


        ChallengeManager.AIWeaponID = evolutionIndex + enemyRoleAttr.weaponID;
    }
    //  ★  =================================羽翅详细处理======================================  ★
    /// <summary>
    /// 选择羽翅
    /// </summary>
    public void RandomSelectEnemyWing(RankGroup _rankGroup)
    {
        int _level = Random.Range(_rankGroup.WingMinLevel, _rankGroup.WingMaxLevel + 1);
        // A rolled level of 0 means no wing. The flag is stored as 0, and AIWingLevel keeps
        // whatever value it already held.
        if (_level == 0)
        {
            DataSaveManger.instance.SetVal(GameData_Type.PK_Wing, 0);
            return;
        }
        DataSaveManger.instance.SetVal(GameData_Type.PK_Wing, 1);
        WingConfig config = WingManger.instance.getWingAttrsByItemID(enemyRoleAttr.wingID);
        ChallengeManager.AIWingLevel = _level;
    }
    //  ★  =================================皮肤详细处理======================================  ★
    public void RandomSelectEnemySkin(RankGroup _rankGroup)
    {

        int _level = Random.Range(_rankGroup.SkinMinLevel, _rankGroup.SkinMaxLevel + 1);
        if (_level == 0)
        {
            DataSaveManger.instance.SetVal(GameData_Type.PK_Skin, 0);
            return;
        }
        DataSaveManger.instance.SetVal(GameData_Type.PK_Skin, 1);
        // Skin entries are looked up by role id plus one, which is why PK_AIID must be saved
        // first.
        GoldenSkinConfig config = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(DataSaveManger.instance.GetVal(GameData_Type.PK_AIID) + 1);
        ChallengeManager.AISkinLevel = _level;
    }



    //  ★  =================================宠物详细处理======================================  ★

    public void RandomSelectPet(RankGroup _rankGroup)
    {
        int petID = 1;
        petID = Random.Range(_rankGroup.PetMinID, _rankGroup.PetMaxID + 1);

        // Pet id 0 means no pet and is stored as -1. In that case the pet level, attack and skin
        // values keep their earlier contents.
        if (petID == 0)
        {
            DataSaveManger.instance.SetVal(GameData_Type.PK_PetID, -1);
            return;
        }
        DataSaveManger.instance.SetVal(GameData_Type.PK_PetID, petID);

        PetAnimalConfigs config = PetManger.instance.getPetAttrsByItemIDByIndex(petID);
        int petLevel = 0;
        int attack = 0;
        int skin = 0;


        petLevel = Random.Range(_rankGroup.PetMinLevel, _rankGroup.PetMaxLevel + 1);
        skin = Random.Range(_rankGroup.PetMinSkinLevel, _rankGroup.PetMaxSkinLevel + 1);
        ChallengeManager.AIPetLevel = petLevel;

        // Pet attack is resolved here from the rolled level and stored directly, separate from the
        // AI attack total built in RecordAIBlood.
        attack = config.getAttackDataByLevel(ChallengeManager.AIPetLevel);
        DataSaveManger.instance.SetVal(GameData_Type.PK_Pet_Attack, attack);
        DataSaveManger.instance.SetVal(GameData_Type.PK_Pet_Skin, skin);

    }

    //  ★  =================================计算AI的数值处理======================================  ★

    public void RecordAIBlood()
    {
        int bloodValue = 0;
        int attackValue = 0;
        int defendValue = 0;
        float critRate = 0;//暴击
        float critMutiple = 0;//暴击倍数
        RoleAttr roleAttr = RoleManager.instance.getRoleAttr(DataSaveManger.instance.GetVal(GameData_Type.PK_AIID));
        bloodValue = roleAttr.getBloodDataByLevel(ChallengeManager.AILevel);    //  人物血量
        attackValue = roleAttr.getAttackDataByLevel(ChallengeManager.AILevel);  //  人物攻击力
        defendValue = roleAttr.getDefenseDataByLevel(ChallengeManager.AILevel); //  人物防御
        critRate = roleAttr.getCritDataByLevel(ChallengeManager.AILevel);       //  人物暴击率
        critMutiple = roleAttr.getCritMutipleByLevel(ChallengeManager.AILevel); //  人物暴击倍数

        int weaponMAXAttack = 0;
        EquipmentConfig weaponConfig = EquipmentManage.instance.getEquipmentByItemID(ChallengeManager.AIWeaponID);
        // Weapon attack takes the evolution cap's value while AIWeaponLevel is below that cap.
        // Otherwise it takes the super-evolution cap's value while GameHelper.getLevel of the
        // config is below that cap, and only past both does it use the rolled level's own value.
        if (ChallengeManager.AIWeaponLevel < weaponConfig.getEvolutionMaxLevel())
        {
            weaponMAXAttack = weaponConfig.getAttackDataByLevel(weaponConfig.getEvolutionMaxLevel());
        }
        else if (GameHelper.getLevel(weaponConfig) < weaponConfig.getSuperEvolutionMaxLevel())
        {
            weaponMAXAttack = weaponConfig.getAttackDataByLevel(weaponConfig.getSuperEvolutionMaxLevel());
        }
        else
        {
            weaponMAXAttack = weaponConfig.getAttackDataByLevel(ChallengeManager.AIWeaponLevel);
        }
        int wingBlood = 0;//羽翅
        int wingAttack = 0;
        int wingDefend = 0;

        // Wing and skin bonuses count only when the pickers set their flags to 1; otherwise they
        // stay 0.
        if (DataSaveManger.instance.GetVal(GameData_Type.PK_Wing) == 1)
        {
            WingConfig wingConfig = WingManger.instance.getWingAttrsByItemID(roleAttr.wingID);
            wingBlood = wingConfig.getBloodDataByLevel(ChallengeManager.AIWingLevel);//羽翅
            wingAttack = wingConfig.getAttackDataByLevel(ChallengeManager.AIWingLevel);
            wingDefend = wingConfig.getDefenseDataByLevel(ChallengeManager.AIWingLevel);
        }

        int skinBlood = 0;//皮肤
        int skinAttack = 0;
        int skinDefend = 0;

        GoldenSkinConfig skinAttr = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(roleAttr.showIndex);
        if (DataSaveManger.instance.GetVal(GameData_Type.PK_Skin) == 1)
        {
            skinBlood = skinAttr.getBloodDataByLevel(ChallengeManager.AISkinLevel);//皮肤
            skinAttack = skinAttr.getAttackDataByLevel(ChallengeManager.AISkinLevel);
            skinDefend = skinAttr.getDefenseDataByLevel(ChallengeManager.AISkinLevel);
        }


        // A losing streak is checked first, so it takes precedence over a winning streak. Integer
        // division halves the sum and the cast truncates the boost, so a sum of 1001 becomes 500
        // or 1201.
        if (ChallengeManager.PKContinueLoseTimes > 1)
        {//对战阶段  连续输两次 得到的AI攻击血量减少  为原来数值的一半
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIAttack, (attackValue + wingAttack + skinAttack + weaponMAXAttack) / 2);
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIBlood, (bloodValue + wingBlood + skinBlood) / 2);
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIMaxBlood, (bloodValue + wingBlood + skinBlood) / 2);
        }
        else if (ChallengeManager.PKContinueWinTimes > 1)
        {//对战阶段  连续赢两次 得到的AI攻击血量增加  为原来数值的1.2
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIAttack, (int)((attackValue + wingAttack + skinAttack + weaponMAXAttack) * 1.2f));
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIBlood, (int)((bloodValue + wingBlood + skinBlood) * 1.2f));
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIMaxBlood, (int)((bloodValue + wingBlood + skinBlood) * 1.2f));
        }
        else
        {
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIAttack, attackValue + wingAttack + skinAttack + weaponMAXAttack);
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIBlood, bloodValue + wingBlood + skinBlood);
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIMaxBlood, bloodValue + wingBlood + skinBlood);
        }
        // This runs after the streak scaling and overwrites attack with half the unscaled sum. On
        // the first game, any streak change to attack is therefore replaced, while blood keeps its
        // scaling.
        if (ChallengeManager.PKGameTimes <= 1)
        {//对战阶段胜场记录为0  且在开始打的第1局  只赋予小兵的战斗力  为玩家的战斗力的一半
            DataSaveManger.instance.SetVal(GameData_Type.PK_AIAttack, (attackValue + wingAttack + skinAttack + weaponMAXAttack) / 2);
        }
        // Defense and crit values are stored without any streak or first-game scaling.
        DataSaveManger.instance.SetVal(GameData_Type.PK_AIDefend, defendValue + wingDefend + skinDefend);
        DataSaveManger.instance.SetValf(GameData_Type.PK_AICritRate, critRate);
        DataSaveManger.instance.SetValf(GameData_Type.PK_AICritMultiple, critMutiple);
    }



}
