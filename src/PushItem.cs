/*
 * Holds one level's push settings and turns them into a PushMessage for a given moment.
 * GetPushMessage takes the configured type and description for the position and may swap in a
 * random type. GetPushType then checks the type against GetRandomType, which lists type numbers
 * whose goal the player has not finished. GetItemID and GetPushId resolve the target id. The field
 * pm is shared: GetPushType and GetPushId rewrite pm.positionDes when they substitute a choice,
 * and pm is only assigned inside GetPushMessage.
 */
using System.Collections.Generic;
using System;


public class PushItem
{
    public int levelId;//关卡ID
    public bool isRandom;//推送位置0是否随机
    public bool isResultRandom;//胜利失败是否随机
    public int beforePushType;
    public int successPushType;
    public int failPushType;
    public int roleId;
    public int petId;
    public int levelDegree;
    public int propertyId;
    public int priceId;//价格ID
    public string befroeDes;//位置的描述
    public string successDes;
    public string failDes;
    public string cardDes;//卡片描述
    private PushMessage pm;
    /// <summary>
    /// 获取推送信息
    /// </summary>
    /// <param name="position">0，胜利前，1，胜利后，2，失败后</param>
    /// <returns></returns>
    public PushMessage GetPushMessage(int position)
    {
        // A new message is built on each call; a position other than 0, 1 or 2 gets no configured
        // type or description here.
        pm = new PushMessage();
        if (position == 0)
        {
            pm.pushType = (PushBuyType)beforePushType;
            pm.positionDes = befroeDes;
        }
        else if (position == 1)
        {
            pm.pushType = (PushBuyType)successPushType;
            pm.positionDes = successDes;
        }
        else if (position == 2)
        {
            pm.pushType = (PushBuyType)failPushType;
            pm.positionDes = failDes;
        }
        // Position 0 uses isRandom; both result positions (1 and 2) use isResultRandom.
        if (position == 0)
        {
            if (isRandom)
            {
                pm.pushType = GetPushType();
                pm.positionDes = GetPositionDes(pm.pushType);
            }
        }
        else
        {
            if (isResultRandom)
            {
                pm.pushType = GetPushType();
                pm.positionDes = GetPositionDes(pm.pushType);
            }
        }

        pm.itemIdOrDegree = GetItemID((int)pm.pushType);
        if (pm.pushType == PushBuyType.None)
        {
            return null;
        }
        else
        {
            // This keeps the type if it is still available or is Card, and otherwise picks a
            // random available type; it returns None when nothing is available.
            pm.pushType = GetPushType((int)pm.pushType);
            if (pm.pushType == PushBuyType.None)
            {
                return null;
            }
        }
        // Only card pushes carry the card description and price.
        if (pm.pushType == PushBuyType.Card)
        {
            pm.cardDes = cardDes;
            pm.priceId = priceId;
        }
        pm.itemIdOrDegree = GetPushId((int)pm.pushType, pm.itemIdOrDegree);






        return pm;


    }
    /// <summary>
    /// 获取推送描述
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string GetPositionDes(PushBuyType type)
    {
        // Types with no case here, such as None, return null.
        switch (type)
        {
            case PushBuyType.Equipment: return "奥特战士应该有属于自己的装备!";
            case PushBuyType.Role: return "你需要一个强力的奥特曼!";
            case PushBuyType.Card: return "购买后可降低游戏难度!";
            case PushBuyType.RolePropertyUpgrad: return "培养人物属性，可提升综合能力。";
            case PushBuyType.EquipmentUpgrad: return "升级神光棒，提升作战能力。";
            case PushBuyType.RoleUpgrad: return "升级人物可大幅提升战斗力。";
            case PushBuyType.Vip: return "主人我好喜欢你。";
            case PushBuyType.Clothes: return "主人我好想要新衣服。";
            case PushBuyType.Weapon: return "对炮台攻击力有加成，能力超越极限！";
            case PushBuyType.VipPrivilege: return "特权每天可领取大量奖励!";
            case PushBuyType.RoleWeapon: return "奥特战士应该有属于自己的武器！";
            case PushBuyType.RoleWeaponUpgrad: return "升级武器，提升作战能力。";
        }
        return null;
    }
    /// <summary>
    /// The default of -1 means there is no preferred type, so a random available type is chosen.
    /// Card is accepted even though GetRandomType never adds it.
    /// </summary>
    public PushBuyType GetPushType(int pushType = -1)
    {
        List<int> randomTypeList = GetRandomType();
        if (randomTypeList == null || randomTypeList.Count == 0)
        {
            return PushBuyType.None;
        }
        int selected;
        if (pushType != -1)
        {
            if (randomTypeList.Contains(pushType) || pushType == (int)PushBuyType.Card)//特定推荐
            {
                return (PushBuyType)pushType;
            }
            else
            {
                // The preferred type is unavailable, so a random one is chosen and the description
                // is changed to match it.
                selected = UnityEngine.Random.Range(0, randomTypeList.Count);
                this.pm.positionDes = GetPositionDes((PushBuyType)randomTypeList[selected]);
                return (PushBuyType)randomTypeList[selected];
            }
        }
        selected = UnityEngine.Random.Range(0, randomTypeList.Count);
        this.pm.positionDes = GetPositionDes((PushBuyType)randomTypeList[selected]);
        return (PushBuyType)randomTypeList[selected];

    }


    /// <summary>
    /// For example, once all roles are unlocked, 1 is left out. The list is empty when every goal
    /// is complete, which makes GetPushType return None.
    /// </summary>
    private List<int> GetRandomType()
    {
        List<int> randomTypeList = new List<int>();
        if (!RoleManager.instance.IsAllRoleUnlock())
        {
            randomTypeList.Add(1);
        }
        if (!RoleManager.instance.IsCruRoleMaxLevel())
        {
            randomTypeList.Add(2);
        }
        if (!EquipmentManager.instance.IsGetAllEquip())
        {
            randomTypeList.Add(3);
        }
        if (!EquipmentManager.instance.IsCruEquipMaxLevel(-1) && EquipmentManager.instance.IsGetCurrentEquip())
        {
            randomTypeList.Add(4);
        }
        if (!UIWeaponManager.instance.IsCurWeaponMaxEvoLevel())
        {
            randomTypeList.Add(5);
        }
        if (!PetManager.SharedPetManager().IsAllPetGot())
        {
            randomTypeList.Add(6);
        }
        if (!PetManager.SharedPetManager().IsAllPetEvoleToMax())
        {
            randomTypeList.Add(7);
        }

        if (VipManager.instance.hasNextLevel())//直升三级
        {
            randomTypeList.Add(102);
        }


        int roleid = LTUIInterface.instance.GetSelectedRoleId();
        // Role ids below 100 are shifted up by 100, so 5 becomes 105 before the property check.
        if (roleid < 100)
        {
            roleid += 100;
        }
        if (!RolePropertyManager.instance.IsRolePropertyMaxLevel(roleid))//是否有升级的属性
        {
            randomTypeList.Add(201);
        }

        if (!RoleWeaponManager.instance.IsAllWeaponGot())//判断是否有武器没拥有
        {
            randomTypeList.Add(8);
        }
        if (RoleWeaponManager.instance.CurWeaponCanEvo(-1))//判断可以进化
        {
            // The weapon id comes from the role id, so role 103 gives weapon 303; type 9 is
            // offered only if that weapon is owned and can evolve.
            int weaponid = GameDataManager.getCurrentRoleId() - 100 + 300;
            if (RoleWeaponManager.instance.HasGotWeapon(weaponid))//拥有
            {
                randomTypeList.Add(9);
            }
        }
        return randomTypeList;
    }
    /// <summary>
    /// Maps a type to its candidate ids and keeps itemid when it is a candidate. Otherwise it
    /// returns a random candidate and resets the description.
    /// </summary>
    public int GetPushId(int pushType, int itemid)
    {
        List<int> ids = new List<int>();
        switch (pushType)
        {
            case 1:
                ids = RoleManager.instance.GetLockedRoleIds(); break;//未拥有角色
            case 2:
                ids.Add(GameDataManager.getCurrentRoleId()); break;//当前角色
            case 3:
                ids = EquipmentManager.instance.GetLockedEquipId(); break;//未拥有装备
            case 4:
                ids.Add(EquipmentManager.instance.GetEquipidByRole(GameDataManager.getCurrentRoleId())); break;//当前装备及等级
            case 5:
                ids.Add(UIWeaponManager.instance.GetCurWeaponId()); break;//当前炮台
            case 6:
                ids = PetManager.SharedPetManager().GetLockedIds(); break;//未拥有同伴
            case 7:
                ids = PetManager.SharedPetManager().GetUnMaxPetIds(); break;//未升级
            case 101:
                ids.Add(ModelLevelManager.instance.CurLevelID); break;//降低难度
            case 102://VIP特权
                ids.Add(803); break;
            case 201:
                ids = RolePropertyManager.instance.GetUnmaxProperty(LTUIInterface.instance.GetSelectedRoleId()); break;//角色属性加点
            case 8:
                ids = RoleWeaponManager.instance.GetLockedRoleWeaponId(); break;//未拥有武器
            case 9:
                ids.Add(GameDataManager.getCurrentRoleId() - 100 + 300); break;//升级当前武器
            default: break;
        }


        // Types with no candidates, including any type not listed in the switch, keep the given id
        // unchanged.
        if (ids == null || ids.Count == 0)
        {
            return itemid;
        }

        if (ids.Contains(itemid))
        {
            return itemid;
        }
        else
        {
            this.pm.positionDes = this.GetPositionDes((PushBuyType)pushType);
            int selected = UnityEngine.Random.Range(0, ids.Count);
            return ids[selected];
        }

    }
    /// <summary>
    /// Gives the starting id for a type before GetPushId checks it: for example, 6 gives 31, 101
    /// gives levelDegree, and any unlisted type gives 0.
    /// </summary>
    public int GetItemID(int pushType)
    {


        if (pushType == 1)//随机角色
        {

            return this.roleId;
        }
        if (pushType == 2)//角色升级
        {

            return GameDataManager.getCurrentRoleId();
        }
        if (pushType == 3 || pushType == 4)//随机装备,升级装备
        {

            return EquipmentManager.instance.GetEquipidByRole(GameDataManager.getCurrentRoleId());
        }
        if (pushType == 5)//随机武器
        {
            return UIWeaponManager.instance.GetCurWeaponId();
        }
        if (pushType == 6)//随机宠物 默认猫咕咕
        {
            return 31;
        }
        if (pushType == 7)
        {
            return GameDataManager.getCurrentPetId();
        }
        if (pushType == 101)
        {
            return this.levelDegree;
        }
        if (pushType == 102)//vip 初级招募
        {
            return 803;
        }
        // Types 201 to 205 all return the configured propertyId.
        if (pushType > 200 && pushType < 206)//属性升级
        {
            return propertyId;
        }
        if (pushType == 8 || pushType == 9)//武器
        {
            int roleid = GameDataManager.getCurrentRoleId();
            return roleid - 100 + 300;
        }
        return 0;
    }
}
