/*
 * Defers granting paid rewards: MissionOrders stores a JSON order string, and ProcessMissionOrder
 * later reads it and calls MakeUpWithChargeId once for each key. Each charge id either grants its
 * reward directly or hands off to MakeUpPackage, MakeUpPet, MakeUpMoney or MakeUpPlayer. Some ids
 * take their target from PlayerPrefs records: the underscore-separated strings RecordForCharge1, 2
 * and 10, and the integer indexes RecordForCharge3 and 11. Those records must be written before
 * processing runs. Rewards are applied through the item, role, pet, wing, skill, equipment,
 * addition and store managers, and every grant shows an alert tip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class MissionOrderCensor : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so whichever component wakes last is the one other code reaches through this
    /// field.
    /// </summary>
    public static MissionOrderCensor instance;

    /// <summary>
    /// Holds the pending order JSON between MissionOrders and ProcessMissionOrder, and is empty
    /// when nothing is pending.
    /// </summary>
    private string orderSave = string.Empty;

    void Awake()
    {
        // Awake also clears any pending order, so an order stored before this component wakes is
        // discarded.
        instance = this;
        orderSave = string.Empty;
    }

    /// <summary>
    /// Only stores the order and grants nothing; a later call replaces an earlier unprocessed one,
    /// so only the last non-empty value is processed.
    /// </summary>
    public void MissionOrders(string value)
    {
        Debug.Log(string.Format("MissionOrders:{0}",value));
        // A null or empty value returns early and leaves any order already stored in place.
        if(string.IsNullOrEmpty(value))
            return;
        orderSave = value;
    }

    /// <summary>
    /// Reads the stored order, grants one reward per key and then clears it, so a second call with
    /// no new order does nothing.
    /// </summary>
    public void ProcessMissionOrder()
    {
        Debug.Log(string.Format("ProcessMissionOrder:{0}", orderSave));
        if (string.IsNullOrEmpty(orderSave))
            return;
        JsonData jsonData = JsonMapper.ToObject(orderSave);
        // Only the top-level keys are used, and their values are ignored. Each key must be an
        // integer string such as "12", which is parsed into a charge id.
        IDictionary dict = jsonData as IDictionary;
        foreach (string key in dict.Keys)
        {
            MakeUpWithChargeId(int.Parse(key));
        }
        
            
        // Runs only after every key has been handled, so an exception from int.Parse or from a
        // grant leaves the whole order stored, including keys already granted.
        orderSave = string.Empty;
    }



    #region 进化炮台，如果能购买解锁则解锁
    /// <summary>
    /// Format is "kind_index". A kind of "1" selects a role weapon and "2" selects a pet. The empty
    /// default splits into one part, so charge 1 grants nothing.
    /// </summary>
    public string RecordForCharge1
    {
        get
        {
            return PlayerPrefs.GetString("RecordForCharge1", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("RecordForCharge1", value.ToString());
        }
    }

    public string RecordForCharge2
    {
        get
        {
            return PlayerPrefs.GetString("RecordForCharge2", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("RecordForCharge2", value.ToString());
        }
    }

    /// <summary>
    /// A role index used by charge 3. It defaults to 0 when it has never been set.
    /// </summary>
    public int RecordForCharge3
    {
        get
        {
            return PlayerPrefs.GetInt("RecordForCharge3",0);
        }
        set
        {
            PlayerPrefs.SetInt("RecordForCharge3", value);
        }
    }
    #endregion

    #region 一键满级
    /// <summary>
    /// Format is "kind_index_slot" with three parts. Kind "1" is a pet, "2" is a role skill slot,
    /// "3" is a role and "4" is a wing. The slot part is read only by kind "2".
    /// </summary>
    public string RecordForCharge10
    {
        get
        {
            return PlayerPrefs.GetString("RecordForCharge10", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("RecordForCharge10", value.ToString());
        }
    }
    #endregion

    #region 解锁升级翅膀
    /// <summary>
    /// A wing index used by charge 11. It defaults to 0 when it has never been set.
    /// </summary>
    public int RecordForCharge11
    {
        get
        {
            return PlayerPrefs.GetInt("RecordForCharge11", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RecordForCharge11", value);
        }
    }


    #endregion
    /// <summary>
    /// Ids without a case are ignored silently. Ids 1, 2 and 10 need at least two or three parts in
    /// their record string, otherwise they also do nothing.
    /// </summary>
    private void MakeUpWithChargeId(int chargeId)
    {
        switch (chargeId)
        {
            case 1:
                // For example, "1_3" splits into ["1","3"] and takes the weapon branch for role
                // index 3.
                string[] str = RecordForCharge1.Split('_');
                if (str.Length >= 2)
                {
                    if (str[0].Equals("1"))
                    {
                        RoleAttr attr = RoleManager.instance.getRoleAttrsByItemIDByIndex(int.Parse(str[1]));
                        // The item-ID arithmetic after setCurWeaponItemID reads attr.weaponID
                        // again. One copy of weaponID + 1 is granted, and weaponID is raised to
                        // the maxLevel of its own equipment config.
                        attr.setCurWeaponItemID(attr.weaponID + 1);
                        EquipmentConfig config = EquipmentManage.instance.getEquipmentByItemID(attr.weaponID);
                        ItemManager.instance.AddItem(attr.weaponID + 1, 1);
                        ItemManager.instance.UpgradeItemTo(attr.weaponID, config.maxLevel);
                        UIManager.instance.showAlertTip("恭喜您获得一键进化！");
                    }
                    else if (str[0].Equals("2"))
                    {
                        // The pet and its skill item are both raised to the same level, which is
                        // the pet config's evolution maximum.
                        PetAnimalConfigs config = PetManger.instance.getPetAttrsByItemIDByIndex(int.Parse(str[1]));
                        int skillItemID = SkillManager.instance.getSkillAttrsBySkillID(config.skillID).itemID;
                        int level = config.getEvolutionMaxLevel();
                        ItemManager.instance.UpgradeItemTo(config.itemID, level);
                        ItemManager.instance.UpgradeItemTo(skillItemID, level);
                        UIManager.instance.showAlertTip("恭喜您获得宠物一键进化！");
                    }
                }
                break;
            case 2:
                string[] str2 = RecordForCharge2.Split('_');
                if (str2.Length >= 2)
                {
                    if (str2[0].Equals("1"))
                    {
                        RoleAttr attr = RoleManager.instance.getRoleAttrsByItemIDByIndex(int.Parse(str2[1]));
                        // This is like charge 1 but jumps two steps: weaponID + 2 is granted, and
                        // both weaponID and weaponID + 1 are raised to their own config maxLevel.
                        attr.setCurWeaponItemID(attr.weaponID + 2);
                        EquipmentConfig config = EquipmentManage.instance.getEquipmentByItemID(attr.weaponID + 1);
                        EquipmentConfig weaponConfig = EquipmentManage.instance.getEquipmentByItemID(attr.weaponID);
                        ItemManager.instance.AddItem(attr.weaponID + 2, 1);
                        ItemManager.instance.UpgradeItemTo(attr.weaponID, weaponConfig.maxLevel);
                        ItemManager.instance.UpgradeItemTo(attr.weaponID + 1, config.maxLevel);
                        UIManager.instance.showAlertTip("恭喜您获得超级进化！");
                    }
                    else if (str2[0].Equals("2"))
                    {
                        PetAnimalConfigs config = PetManger.instance.getPetAttrsByItemIDByIndex(int.Parse(str2[1]));
                        int skillItemID = SkillManager.instance.getSkillAttrsBySkillID(config.skillID).itemID;
                        // This uses the super-evolution maximum, where charge 1 uses the evolution
                        // maximum.
                        int level = config.getSuperEvolutionMaxLevel();
                        ItemManager.instance.UpgradeItemTo(config.itemID, level);
                        ItemManager.instance.UpgradeItemTo(skillItemID, level);
                        UIManager.instance.showAlertTip("恭喜您获得宠物超级进化！");
                    }
                }
                break;
            case 3:
                // Grants one copy of each skill in the role's skillInfoIds and adds one tip line
                // per skill. A role with no skills gets only the header line.
                RoleAttr attr3 = RoleManager.instance.getRoleAttrsByItemIDByIndex(RecordForCharge3);
                string tip = "恭喜您\n";
                for (int i = 0; i < attr3.skillInfoIds.Count; i++)
                {
                    SkillConfig skillconfig = SkillManager.instance.getSkillAttrsBySkillID(attr3.skillInfoIds[i]);
                    ItemManager.instance.AddItem(skillconfig.itemID, 1);
                    tip += "获得 " + skillconfig.skillName + "\n";
                }
                UIManager.instance.showAlertTip(tip);

                break;
            // Charges 4 to 9 and 15 to 20 each map to a fixed package type, pet index, store index
            // or role index.
            case 4:
                MakeUpPackage(TypePackage.txt_icon120);
                break;
            case 5:
                MakeUpPackage(TypePackage.txt_icon122);
                break;
            case 6:
                MakeUpPackage(TypePackage.txt_icon121);
                break;
            case 7:
                MakeUpPet(1);
                break;
            case 8:
                MakeUpPet(2);
                break;
            case 9:
                MakeUpPackage(TypePackage.txt_icon129);
                break;
            case 10:
                string[] str10 = RecordForCharge10.Split('_');
                // Kind "1" and kind "3" never read the third part, but the length check still
                // requires it. For example, "1_2" grants nothing, while "1_2_0" grants.
                if (str10.Length >= 3)
                {
                    if (str10[0].Equals("1"))
                    {
                        PetAnimalConfigs config = PetManger.instance.getPetAttrsByItemIDByIndex(int.Parse(str10[1]));
                        Item item = ItemManager.instance.GetItem(config.itemID);
                        int skillItemID = SkillManager.instance.getSkillAttrsBySkillID(config.skillID).itemID;
                        int level = config.maxLevel;
                        ItemManager.instance.UpgradeItemTo(config.itemID, level);
                        ItemManager.instance.UpgradeItemTo(skillItemID, level);
                        UIManager.instance.showAlertTip("恭喜您一键满级成功 " + item.name);
                    }
                    else if (str10[0].Equals("2"))
                    {
                        RoleAttr attr = RoleManager.instance.getRoleAttrsByItemIDByIndex(int.Parse(str10[1]));
                        // The third part selects the skill slot. For example, "2_1_0" maxes the
                        // first skill of role index 1.
                        SkillConfig skillconfig = SkillManager.instance.getSkillAttrsBySkillID(attr.skillInfoIds[int.Parse(str10[2])]);
                        ItemManager.instance.UpgradeItemTo(skillconfig.itemID, skillconfig.maxLevel);
                        UIManager.instance.showAlertTip("恭喜您一键满级成功 "+skillconfig.skillName);
                    }
                    else if (str10[0].Equals("3"))
                    {
                        RoleAttr attr = RoleManager.instance.getRoleAttrsByItemIDByIndex(int.Parse(str10[1]));
                        Item item = ItemManager.instance.GetItem(attr.itemID);
                        ItemManager.instance.UpgradeItemTo(attr.itemID, attr.maxLevel);
                        // Levels count from 1 but the list is 0-based, so a maxLevel of 5 reads
                        // propertyInfos[4].
                        AdditionItem add = AdditionManager.instance.GetAddition(attr.propertyInfos[attr.maxLevel - 1]);
                        // A freeItemID of -1 means the addition gives no item. Otherwise one copy
                        // is added only if none is held, so repeating the grant does not stack
                        // copies.
                        if (add.freeItemID != -1)
                        {
                            if (ItemManager.instance.GetItem(add.freeItemID).Count <= 0)
                            {
                                ItemManager.instance.AddItem(add.freeItemID, 1);
                            }
                        }
                        UIManager.instance.showAlertTip("恭喜您一键满级成功 " + item.name);
                    }
                    else if (str10[0].Equals("4"))
                    {
                        WingConfig config = WingManger.instance.getWingAttrsByItemIDByIndex(int.Parse(str10[1]));
                        Item item = ItemManager.instance.GetItem(config.itemID);
                        ItemManager.instance.UpgradeItemTo(config.itemID, config.maxLevel);
                        AdditionItem add = AdditionManager.instance.GetAddition(config.propertyInfos[config.maxLevel - 1]);
                        if (add.freeItemID != -1)
                        {
                            if (ItemManager.instance.GetItem(add.freeItemID).Count <= 0)
                            {
                                ItemManager.instance.AddItem(add.freeItemID, 1);
                            }
                        }
                        UIManager.instance.showAlertTip("恭喜您一键满级成功 " + item.name);
                    }
                }
                break;
            case 11:
                WingConfig config2 = WingManger.instance.getWingAttrsByItemIDByIndex(RecordForCharge11);
                Item item2 = ItemManager.instance.GetItem(config2.itemID);
                // Passes 1 - Count to AddItem: a wing with Count 0 gets 1 and one with Count 1
                // gets 0. The level is then set to minLevel.
                ItemManager.instance.AddItem(config2.itemID, 1 - item2.Count);
                ItemManager.instance.UpgradeItemTo(config2.itemID, config2.minLevel);
                UIManager.instance.showAlertTip("恭喜您解锁 " + item2.name);
                AdditionItem add2 = AdditionManager.instance.GetAddition(config2.propertyInfos[config2.minLevel - 1]);
                if (add2.freeItemID != -1)
                {
                    if (ItemManager.instance.GetItem(add2.freeItemID).Count <= 0)
                    {
                        ItemManager.instance.AddItem(add2.freeItemID, 1);
                    }
                }
                break;
            case 12:
                MakeUpMoney(1);
                break;
            case 13:
                MakeUpMoney(2);
                break;
            case 14:
                MakeUpMoney(3);
                break;

            case 15:
                MakeUpPackage(TypePackage.txt_icon128);
                break;
            case 16:
                MakeUpPet(5);
                break;
            case  17:
                MakeUpPlayer(2);
                break;
            case 18:
                MakeUpPackage(TypePackage.txt_icon123);
                break;
            case 19:
                MakeUpPlayer(6);
                break;
            case 20:
                MakeUpPlayer(5);
                break;
        }
    }


    /// <summary>
    /// Grants every gift in the package, applies extra selection rules for some package item IDs,
    /// shows one combined tip and then grants the package item itself.
    /// </summary>
    private void MakeUpPackage(TypePackage packageType)
    {
        // The package enum value doubles as the package's item ID.
        PackageConfigUI config = GameHelper.getDataByItemID(PackageManager.instance, (int)packageType) as PackageConfigUI;
        List<int> giftItemID = config.getGiftItemID();
        List<int> giftItemLevel = config.getGiftItemLevel();
        // The ID, level and count lists are read by the same index, so they are expected to be the
        // same length.
        List<int> giftItemCount = config.getGiftItemCount();
        string tip = "恭喜您\n";
        for (int i = 0; i < giftItemID.Count; i++)
        {
            // The item is fetched before AddItem, and its Level is read only when UpgradeItemTo is
            // called.
            Item item = ItemManager.instance.GetItem(giftItemID[i]);
            ItemManager.instance.AddItem(giftItemID[i], giftItemCount[i]);
            // Mathf.Max keeps the higher level: an item already at 7 with a gift level of 3 stays
            // at 7.
            ItemManager.instance.UpgradeItemTo(giftItemID[i], Mathf.Max(item.Level,giftItemLevel[i]));
            // Items tagged "skill" are still granted but are left out of the tip.
            if (item.tag != "skill")
                tip += "获得 " + item.name + "X" + giftItemCount[i] + "\n";
        }
        
        if (config.Iitem.itemId == 122)
        {
            // Random.Range with int arguments excludes the upper bound, so with 8 gifts the
            // current pet is picked from indexes 0 to 2, leaving out the last five entries.
            PetManger.instance.setCurPetItemID(giftItemID[UnityEngine.Random.Range(0, giftItemID.Count - 5)]);
        }

        if (config.Iitem.itemId == 123)
        {
            // Package 123 expects index 0 to be a pet ID, index 1 a role ID and index 2 a weapon
            // ID. Each ID is applied only if it falls in its range, for example a pet ID in [31,
            // 31 + pet count).
            if (giftItemID[0] >= 31 && giftItemID[0] < 31 + PetManger.instance.getPetCount())
            {
                PetManger.instance.setCurPetItemID(giftItemID[0]);
            }
            if (giftItemID[1] >= 100 && giftItemID[1] < 100 + RoleManager.instance.getRoleCount())
            {
                RoleManager.instance.setCurRoleItemID(giftItemID[1]);
            }
            RoleAttr attr = GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr;
            // The current weapon is only ever moved up, never down to a lower ID.
            if (attr.getCurWeaponItemID() <= giftItemID[2])
                attr.setCurWeaponItemID(giftItemID[2]);
        }
        if(config.Iitem.itemId == 126)
        {
            // The range width is three IDs per role, so with 4 roles it accepts IDs 850 to 861.
            // The owning role is found through the equipment config's index.
            if (giftItemID[0] >= 850 && giftItemID[0] < (850 + RoleManager.instance.getRoleCount() * 3))
            {
                EquipmentConfig ec = EquipmentManage.instance.getEquipmentByItemID(giftItemID[0]);
                RoleAttr attr = RoleManager.instance.getRoleAttrsByItemIDByIndex(ec.index);
                if (attr.getCurWeaponItemID() <= giftItemID[0])
                    attr.setCurWeaponItemID(giftItemID[0]);
            }
        }

        if (config.Iitem.itemId == 128)
        {
            if (giftItemID[0] >= 850 && giftItemID[0] < (850 + RoleManager.instance.getRoleCount() * 3))
            {
                EquipmentConfig ec = EquipmentManage.instance.getEquipmentByItemID(giftItemID[0]);
                RoleAttr attr = RoleManager.instance.getRoleAttrsByItemIDByIndex(ec.index);
                if (attr.getCurWeaponItemID() <= giftItemID[0])
                    attr.setCurWeaponItemID(giftItemID[0]);
            }
        }
        UIManager.instance.showAlertTip(tip);
        // Adding the package item last happens even when the gift list is empty.
        ItemManager.instance.AddItem(config.Iitem.itemId, 1);
    }


    /// <summary>
    /// Makes the pet current, brings its count to 1 as in charge 11, and sets the pet to minLevel.
    /// One copy of its skill item is also added at the same minLevel, but that count is not capped.
    /// </summary>
    private void MakeUpPet(int petIndex)
    {
        PetAnimalConfigs config = PetManger.instance.getPetAttrsByItemIDByIndex(petIndex);
        Item item = ItemManager.instance.GetItem(config.itemID);
        int skillItemID = SkillManager.instance.getSkillAttrsBySkillID(config.skillID).itemID;
        PetManger.instance.setCurPetItemID(config.itemID);
        ItemManager.instance.AddItem(config.itemID, 1 - item.Count);
        ItemManager.instance.UpgradeItemTo(config.itemID, config.minLevel);
        ItemManager.instance.AddItem(skillItemID, 1);
        ItemManager.instance.UpgradeItemTo(skillItemID, config.minLevel);
        UIManager.instance.showAlertTip("恭喜您解锁 " + item.name);
    }

    /// <summary>
    /// Adds the store entry's item and count. The tip shows the first currency label when itemId is
    /// 1 and the second label otherwise.
    /// </summary>
    private void MakeUpMoney(int index)
    {
        StoreItemModel model = StoreManager.instance.getStoreItemByIndex(index);
        ItemManager.instance.AddItem(model.itemId, model.count);
        UIManager.instance.showAlertTip(string.Format("恭喜您获得{0}X{1}", model.itemId == 1 ? "钻石" : "金币", model.count));
    }

    /// <summary>
    /// Unlocks a role at its minimum level, bringing its count to exactly 1 with 1 - Count.
    /// </summary>
    private void MakeUpPlayer(int index)
    {
        RoleAttr attr = RoleManager.instance.getRoleAttrsByItemIDByIndex(index);
        Item item = ItemManager.instance.GetItem(attr.itemID);
        ItemManager.instance.AddItem(attr.itemID, 1 - item.Count);
        ItemManager.instance.UpgradeItemTo(attr.itemID, attr.minLevel);
        // Reads the addition for the role's first level, since a minLevel of 1 reads
        // propertyInfos[0]. Its free item is granted only if none is held.
        AdditionItem add = AdditionManager.instance.GetAddition(attr.propertyInfos[attr.minLevel - 1]);
        if (add.freeItemID != -1)
        {
            if (ItemManager.instance.GetItem(add.freeItemID).Count <= 0)
            {
                ItemManager.instance.AddItem(add.freeItemID, 1);
            }
        }
        UIManager.instance.showAlertTip("恭喜您解锁 " + item.name);
    }
}
