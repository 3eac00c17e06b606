/*
 * Loads the per-level push configuration into pItems and answers which purchase suggestion to show
 * for a level and position. Awake only registers the instance, so Initialize must be called before
 * lookups; the load callback calls Initialize again when the config updates. GetPushMessage finds
 * the level's PushItem with GetItem and passes the work to that item. GetPushType and
 * GetRandomType build and choose from a list of types that still have something to buy.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPushManager : MonoBehaviour
{
    public static UIPushManager instance;
    public List<PushItem> pItems = new List<PushItem>();
    void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Until this runs, pItems is the empty list set in its declaration, so GetPushMessage returns
    /// null for every level.
    /// </summary>
    public void Initialize()
    {
        FileUtil.loadConfig<List<PushItem>>("PushItemConfig", ref this.pItems, this.OnCfgUpdateResult);
    }

    /// <summary>
    /// Other config names are ignored, so only a PushItemConfig update triggers a reload.
    /// </summary>
    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == "PushItemConfig")
        {
            Initialize();
        }
    }

    /// <summary>
    /// Returns null when no config exists for the level.
    /// </summary>
    public PushMessage GetPushMessage(int levelID,int position)
    {
        PushMessage pm = new PushMessage();
        
        PushItem item = this.GetItem(levelID);
        if (item == null)
        {
            return null;
        }

        // This can still be null when the item finds no available type for the position.
        pm = item.GetPushMessage(position);

        return pm;
    }
	/// <summary>
	/// Returns -1 when no type is available, or the given type when it is in the list. For example,
	/// a type not in the list is set to -2, and a random listed type is picked in its place.
	/// </summary>
	public int GetPushType(int pushType = -1)
	{
		List<int> randomTypeList = GetRandomType();
		if (randomTypeList == null || randomTypeList.Count == 0)
		{
			return -1;
		}
		if (pushType != -1)
		{
			if (randomTypeList.Contains (pushType)) 
			{
				return pushType;
			}
			else
			{
				pushType = -2;
			}
		}
		// A -1 argument skips both branches and returns 0 rather than a random type.
		if (pushType == -2)
		{
			int selected = UnityEngine.Random.Range(0, randomTypeList.Count);
			return randomTypeList[selected];
		}
		return 0;
	}

	/// <summary>
	/// Weapon and Card are added here by availability checks.
	/// </summary>
	private List<int> GetRandomType()
	{
		List<int> randomTypeList = new List<int>();
		if (!RoleManager.instance.IsAllRoleUnlock())
		{
			randomTypeList.Add((int)PushBuyType.Role);
		}
		if (!RoleManager.instance.IsCruRoleMaxLevel())
		{
			randomTypeList.Add((int)PushBuyType.RoleUpgrad);
		}
		if (!EquipmentManager.instance.IsGetAllEquip())
		{
			randomTypeList.Add((int)PushBuyType.Equipment);
		}
		if (!EquipmentManager.instance.IsCruEquipMaxLevel(-1) && EquipmentManager.instance.IsGetCurrentEquip())
		{
			randomTypeList.Add((int)PushBuyType.EquipmentUpgrad);
		}
        if (!EquipmentManager.instance.IsWeaponMaxLvel())
        {
            randomTypeList.Add((int)PushBuyType.Weapon);
        }
		// Card is offered only while the current level's difficulty reduction has not been bought.
		if (!ModelLevelManager.instance.IsCurLevelDegreeBuyed(-1))
		{
			randomTypeList.Add((int)PushBuyType.Card);
		}

	
        if (VipManager.instance.hasNextLevel())//直升三级
        {
            randomTypeList.Add((int)PushBuyType.VipPrivilege);
        }

        int roleid = LTUIInterface.instance.GetSelectedRoleId();
        // Ids below 100 are shifted into the 100+ range before the property check, so 3 becomes
        // 103.
        if (roleid < 100)
        {
            roleid += 100;
        }
        if (!RolePropertyManager.instance.IsRolePropertyMaxLevel(roleid))//是否有升级的属性
        {
            randomTypeList.Add((int)PushBuyType.RolePropertyUpgrad);
        }
		return randomTypeList;
	}

    private PushItem GetItem(int levelId)
    {
        // The first entry with a matching levelId wins, so later duplicates are never returned.
        for (int i = 0; i < this.pItems.Count; i++)
        {
            if (this.pItems[i].levelId == levelId)
            {
                return pItems[i];
            }
        }
        return null;


    }


    [ContextMenu("创造推送配置文件")]
    public void CreatePushConfig()
    {
        List<PushItem> list = new List<PushItem>();
        // Random.Range with ints excludes its upper bound. Each of levels 1-10 gets a before type
        // of 0-5, a success type of 101-102, a fail type of 201-205 and a role of 101-105.
        for (int i = 0; i < 10; i++)
        {
            PushItem p = new PushItem();
            p.levelId = i + 1;
            p.beforePushType = UnityEngine.Random.Range(0, 6);
            p.successPushType = UnityEngine.Random.Range(101, 103);
            p.failPushType = UnityEngine.Random.Range(201, 206);
            p.roleId = UnityEngine.Random.Range(101, 106);
            p.levelDegree = 2;
            p.befroeDes = "这是第" + (i + 1) + "关的关前推送";
            p.successDes = "这是第" + (i + 1) + "关的胜利推送";
            p.failDes = "这是第" + (i + 1) + "关的失败推送";
           
            list.Add(p);

        }

        FileUtil.writeConfigToFile("PushItemConfig", list);


    }
    [ContextMenu("改变配置文件")]
    public void CreateConfigBy()
    {
        // This edits the loaded entries in place, then writes them back with isResultRandom false
        // on every entry.
        List<PushItem> p = this.pItems;
        for (int i = 0; i < p.Count; i++)
        {
            p[i].isResultRandom = false;
        }
        FileUtil.writeConfigToFile("PushItemConfig", p);
    }


}
