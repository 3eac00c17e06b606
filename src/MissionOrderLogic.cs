/*
 * Restores purchases from an order record. MissionOrders parses a JSON object of purchase id to
 * quantity and applies each entry through the item, role, equipment, pet, weapon and VIP
 * singletons. Currency packs multiply a fixed amount by the quantity. Single-item purchases set
 * the item's count to exactly one, and the item bundles fill in only the items not yet owned.
 * Upgrade packs fetch item ids from DataController and raise each id to a level chosen by its tag.
 * The fields m_Item, m_ItemIdList and m_Count are scratch state that each entry overwrites.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System;

public class MissionOrderLogic : MonoBehaviour
{
    RoleAttr m_RoleAttr;
    PetAttribute m_PetAttr;
    /// <summary>
    /// Holds the item last read by cases 1, 20 and 21, so the added amount can be computed from its
    /// current count.
    /// </summary>
    Item m_Item;
    /// <summary>
    /// Replaced with a new list for every entry; only the upgrade and enchant cases fill it.
    /// </summary>
    private List<int> m_ItemIdList = new List<int>();
    private int m_Count = 0;
    /// <summary>
    /// Restores purchases from JSON mapping a purchase id to a quantity, e.g. {"2":3} gives 60 of
    /// item 1. Entries whose key or value is not an integer are skipped.
    /// </summary>
    void MissionOrders(string data)
    {
        // The cast yields null for anything that is not a JSON object, such as an array or invalid
        // text, and then nothing is restored.
        Dictionary<string, object> dict = Json.Deserialize(data) as Dictionary<string, object>;
        if (dict == null) return;

        // Entries are handled one by one in the dictionary's enumeration order. An entry that is
        // skipped or unknown does not stop the rest.
        var keys = dict.Keys.GetEnumerator();
        while (keys.MoveNext())
        {
            string key = keys.Current;
            // The value is turned back into text so that one int.TryParse covers every JSON value
            // type. A fractional or too-large number fails to parse and its entry is skipped.
            string value = dict[key].ToString();

            int keyv = 0, valuev = 0;
            if (!int.TryParse(key, out keyv))
                continue;
            if (!int.TryParse(value, out valuev))
                continue;
            // Reset here so a case that does not assign the list never sees ids left over from an
            // earlier entry.
            m_ItemIdList = new List<int>();

            switch (keyv)
            {
                case 1:
                    m_Item = ItemManager.instance.GetItem(105);
                    // Sets the count to exactly 1, whatever the current count or quantity.
                    ItemManager.instance.AddItem(105, 1 - m_Item.Count); //飞行器
                    break; //balanceIAP_5 (飞行器)
                case 2:
                    // Cases 2 to 5 add item 1 at 20, 70, 180 or 600 per unit of quantity; for
                    // example, {"5":2} adds 1200.
                    ItemManager.instance.AddItem(1, 20 * valuev); //100
                    break; //辉光源石-G
                case 3:
                    ItemManager.instance.AddItem(1, 70 * valuev); //300
                    break; //辉光源石-X
                case 4:
                    ItemManager.instance.AddItem(1, 180 * valuev); //1000
                    break; //辉光源石-VX
                case 5:
                    ItemManager.instance.AddItem(1, 600 * valuev);
                    break; //辉光源石-VVX
                case 6:
                    // Cases 6 to 9 add item 2 at 10000, 30000, 60000 or 150000 per unit; for
                    // example, {"7":3} adds 90000.
                    ItemManager.instance.AddItem(2, 10000 * valuev);
                    break;//50
                case 7:
                    ItemManager.instance.AddItem(2, 30000 * valuev);
                    break;//150
                case 8:
                    ItemManager.instance.AddItem(2, 60000 * valuev);
                    break;//300
                case 9:
                    ItemManager.instance.AddItem(2, 150000 * valuev);
                    break;//600
                case 10:
                    // Raises every listed role or equip item to its maximum level; other tags are
                    // only logged.
                    m_ItemIdList = DataController.instance.GetUpgradeItemId("QUICKUPGRADE", valuev, 0);
                    if (m_ItemIdList != null && m_ItemIdList.Count > 0)
                    {
                        // m_Count caches the list length and is shared with cases 22 and 23, which
                        // overwrite it.
                        m_Count = m_ItemIdList.Count;
                        int ItemId = 0;
                        for (int i = 0; i < m_Count; i++)
                        {
                            ItemId = m_ItemIdList[i];
                            Item item = ItemManager.instance.GetItem(ItemId);
                            // The tag decides where the target level comes from: RoleManager's
                            // maximum for roles and EquipmentManager.EquipMaxLeve for equipment.
                            switch (item.tag)
                            {
                                case "role":
                                    Debug.LogError(" 补单人物");
                                    ItemManager.instance.UpgradeItemTo(ItemId, RoleManager.instance.GetRoleMaxLevel()); // 先将等级提升至最高等级值
                                    break;
                                case "equip":
                                    ItemManager.instance.UpgradeItemTo(ItemId, EquipmentManager.instance.EquipMaxLeve);
                                    break;
                                default: Debug.LogError("tag不属于武器 飞行器 人物 宠物 坐骑"); break;
                            }
                        }
                    }
                    break;
                case 14:
                    //新手豪华礼包
                    ItemManager.instance.AddItem(ItemID.辉光源宝石_X, 20);
                    ItemManager.instance.AddItem(ItemID.辉光源_X, 5000);
                    ItemManager.instance.AddItem(ItemID.AEV, 2);
                    ItemManager.instance.AddItem(1300, 2);
                    ItemManager.instance.AddItem(1301, 2);
                    UIManager.instance.showAlertTip("恭喜你获得新手礼包");
                    // The two UI refreshes below run only when their singleton exists, so
                    // restoring while those screens are closed does not fail.
                    LTUIInterface.instance.SetNewPlayerGift();
                    if (StoreUI.instance != null)
                    {
                        StoreUI.instance.RefreshNewPlayerGif();
                    }
                    if (ResurrectionUI.instance != null)
                    {
                        ResurrectionUI.instance.RefreshPush();
                    }
                    break;
                case 15:
                    //特惠礼包
                    ItemManager.instance.AddItem(2, 500 * valuev);
                    DataController.instance.SetPreferenceGiftIsBuy(true);
                    UIManager.instance.showAlertTip("恭喜你获得特惠礼包");
                    break;
                case 16:
                    //奥特家族大礼包，解锁除艾克斯以外的全部一号机到八号机。
                    for (int i = 1; i < RoleManager.instance.GetRoleCount(); i++)
                    {
                        // Role ids start at 100 and the loop starts at 1, so with 8 roles this
                        // unlocks 101 through 107 and leaves 100 alone.
                        LTUIInterface.instance.UnlockRole(100 + i, false);
                    }
                    UIManager.instance.showAlertTip("恭喜你获得奥特家族大礼包");
                    break;
                case 17:
                    //装备大礼包，解锁7个装备
                    for (int i = 0; i < EquipmentManager.instance.EquipCount; i++)
                    {
                        // Equipment items are numbered from 850, so with 7 pieces the ids are 850
                        // through 856.
                        int tmp = 850 + i;
                        Item item = ItemManager.instance.GetItem(tmp);
                        // Only missing items are granted, so ownership is never duplicated.
                        if (item.Count <= 0)
                        {
                            ItemManager.instance.AddItem(tmp, 1);
                        }
                    }
                    UIManager.instance.showAlertTip("恭喜你获得装备大礼包");
                    break;
                case 18:
                    //宠物大礼包
                    for (int i = 0; i < PetManager.SharedPetManager().GetPetCount(); i++)
                    {
                        // Pet items are numbered from 31 upward, one per pet.
                        if (ItemManager.instance.GetItem(i + 31).Count == 0)
                        {
                            ItemManager.instance.AddItem(i + 31, 1);
                        }
                    }
                    UIManager.instance.showAlertTip("恭喜你获得宠物大礼包");
                    break;
                case 19:
                    //武器大礼包，解锁9个武器
                    for (int i = 300; i < 300 + RoleWeaponManager.instance.RoleWeaponCount; i++)
                    {
                        // Role weapon items run from 300; with 9 weapons the ids are 300 through
                        // 308, and only those with a count of 0 are added.
                        if (ItemManager.instance.GetItem(i).Count == 0)
                        {
                            ItemManager.instance.AddItem(i, 1);
                        }
                    }
                    UIManager.instance.showAlertTip("恭喜你获得武器大礼包");
                    break;
                case 20:
                    m_Item = ItemManager.instance.GetItem(106);
                    // Same set-to-one rule as case 1, for item 106; case 21 does the same for item
                    // 31. A count of 0 adds 1 and a count of 1 adds 0.
                    ItemManager.instance.AddItem(106, 1 - m_Item.Count);
                    break;//balanceIAP_5 (二号机)
                case 21:
                    m_Item = ItemManager.instance.GetItem(31);
                    ItemManager.instance.AddItem(31, 1 - m_Item.Count);
                    break;//balanceIAP_5 (布伽儿)
                case 22:
                    // Uses the same QUICKUPGRADE lookup as case 10 but handles pet, weapon and
                    // role weapon tags instead of role and equip.
                    m_ItemIdList = DataController.instance.GetUpgradeItemId("QUICKUPGRADE", valuev, 0);
                    if (m_ItemIdList != null && m_ItemIdList.Count > 0)
                    {
                        m_Count = m_ItemIdList.Count;
                        int ItemId = 0;
                        for (int i = 0; i < m_Count; i++)
                        {
                            ItemId = m_ItemIdList[i];
                            Item item = ItemManager.instance.GetItem(ItemId);
                            switch (item.tag)
                            {
                                case "pet":
                                    PetAttribute petAttribute = PetManager.SharedPetManager().GetPetAttribute(ItemId);
                                    int EvoLevel = petAttribute.m_EvoLevel;
                                    // The target level comes from the pet's current evolution
                                    // level, so it is read before the upgrade changes anything.
                                    int TargetLevel = petAttribute.GetEvoTargetLevel(EvoLevel);
                                    ItemManager.instance.UpgradeItemTo(ItemId, TargetLevel); // 先将等级提升至最高等级值
                                    // Called after UpgradeItemTo, so the one-key upgrade result is
                                    // applied at the raised level.
                                    petAttribute.OneKeyUpgradeResult(true); // 获取材料
                                    break;
                                case "weapon":
                                    int iLevel = UIWeaponManager.instance.GetWeaponLevel(ItemId);
                                    // The weapon is upgraded to the level UIWeaponManager reports
                                    // for it, and only then is its evolution level increased.
                                    ItemManager.instance.UpgradeItemTo(ItemId, iLevel);
                                    UIWeaponManager.instance.AddEvoLevel(ItemId);
                                    break;
                                case "roleWeapon":
                                    //进阶的最大值所需要的等级
                                    int TargetLevel1 = RoleWeaponManager.instance.GetEvoTargetLevel(ItemId);
                                    ItemManager.instance.UpgradeItemTo(ItemId, TargetLevel1);
                                    break; //进阶
                                default: Debug.LogError("tag不属于武器 飞行器 人物 宠物 坐骑"); break;
                            }
                        }
                    }
                    break;
                case 23:
                    // Looks up ids under QUICKENCHANT, again choosing the list with the quantity.
                    m_ItemIdList = DataController.instance.GetUpgradeItemId("QUICKENCHANT", valuev, 0);
                    if (m_ItemIdList != null && m_ItemIdList.Count > 0)
                    {
                        m_Count = m_ItemIdList.Count;
                        int ItemId = 0;
                        for (int i = 0; i < m_Count; i++)
                        {
                            ItemId = m_ItemIdList[i];
                            Item item = ItemManager.instance.GetItem(ItemId);
                            // Raises imbue level to 5; items already at 5 or above are left
                            // unchanged.
                            int imbuelevel = RoleWeaponManager.instance.GetImbueLevel(ItemId);
                            if (imbuelevel < 5)
                            {
                                // Adds only the difference; an item at imbue level 2 gets 3 added
                                // and ends at 5.
                                RoleWeaponManager.instance.AddImbueLevel(ItemId, 5 - imbuelevel);
                            }
                        }
                    }
                    break;//强化
                // These ids are accepted on purpose and grant nothing, so they avoid the error log
                // in default.
                case 24:
                    break;
                case 25:
                    VipManager.instance.VipLevelUpToLevel(1);
                    UIManager.instance.showAlertTip("黄金特权已恢复");
                    break; //vip1 
                case 26:
                    VipManager.instance.VipLevelUpToLevel(2);
                    UIManager.instance.showAlertTip("白金特权已恢复");
                    break; //vip2 
                case 27:
                    VipManager.instance.VipLevelUpToLevel(3);
                    UIManager.instance.showAlertTip("钻石特权已恢复");
                    break;//vip3

                // Ids 99, 100 and 101 are also accepted and do nothing.
                case 99:
                    break;

                case 100:
                    break;

                case 101:
                    break;

                default:
                    // Any other integer id, such as 11 to 13, is only logged, and the loop moves
                    // on to the next entry.
                    Debug.LogError("补单不在计费点上");
                    break;
            }
        }
    }
}
