/*
 * Loads the pet config table, indexes it by item ID and by show index, and answers pet queries for
 * UI and pay code. Initialize loads the table, and OnCfgUpdateResult reloads it and rebuilds both
 * maps when this config is updated. The carried pet's item ID is stored in PlayerPrefs, so it
 * persists between sessions and each read goes to storage. Several loops assume pet item IDs run
 * contiguously from Id.PetOne for as many entries as the table has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class PetManger : IManager
{
    private static PetManger _instance;

    private const string Pet_Att_File_Name = "petConfig";
    public int curRoleLevel = 1;

    private Dictionary<int, PetAnimalConfigs> mPetAttrs = new Dictionary<int, PetAnimalConfigs>();

    /// <summary>
    /// 当前携带角色的itemid
    /// </summary>
    public int curPetID
    {
        get
        {
            // -1 when no pet has been stored yet.
            return PlayerPrefs.GetInt("pet_currents_id", -1);
        }
        set
        {
            PlayerPrefs.SetInt("pet_currents_id", value);
        }
    }
    /// <summary>
    /// Show index to pet item, filled at load.
    /// </summary>
    private Dictionary<int, Item> m_dicShowPet = new Dictionary<int, Item>();

    public int getCurPetItemID()
    {
        return curPetID;
    }
    public void setCurPetItemID(int itemID)
    {
        curPetID = itemID;
    }
    /// <summary>
    /// 得到pet列表按照index排序
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Item getPetbyShowIndex(int index)
    {
        // Throws KeyNotFoundException for an index that was not loaded.
        return m_dicShowPet[index];
    }
    /// <summary>
    /// Returns a random pet with zero count if any exist; once all are owned, it returns a random
    /// owned pet other than the carried one.
    /// </summary>
    public int getUnlockPetID()
    {
        List<int> unLockCollection = new List<int>();
        List<int> lockCollection = new List<int>();
        for (int i = (int)Id.PetOne; i < (int)Id.PetOne + mPetAttrs.Count; i++)
        {
            Item beenItem = ItemManager.instance.GetItem(i);
            if (!(beenItem.Count > 0))
            {
                unLockCollection.Add(i);
            }
            else
            {
                if (i != curPetID)
                {
                    lockCollection.Add(i);
                }
            }
        }
        if (unLockCollection.Count > 0)
        {
            return unLockCollection[UnityEngine.Random.Range(0, unLockCollection.Count)];
        }
        else
            return lockCollection[UnityEngine.Random.Range(0, lockCollection.Count)];
    }

    /// <summary>
    /// The carried pet's level times 5, so level 3 gives 15.
    /// </summary>
    public int getRedPaperAbility()
    {
        int curPetID = this.curPetID;
        Item temItem = ItemManager.instance.GetItem(curPetID);
        return temItem.Level * 5;
    }

    public void Initialize()
    {
        LoadPetAttrCfg();
    }

    /// <summary>
    /// 读取人物配置文件
    /// </summary>
    private void LoadPetAttrCfg()
    {
        List<PetAnimalConfigs> configs = new List<PetAnimalConfigs>();
        // OnCfgUpdateResult reloads this table when it is called with this config's name.
        FileUtil.loadConfig(Pet_Att_File_Name, ref configs, OnCfgUpdateResult, false);

        if (configs != null && configs.Count > 0)
        {
            int len = configs.Count;
            // Both maps are cleared before refilling so a reload doesn't repeat keys;
            // Dictionary.Add still throws if two rows share an itemID or a showIndex.
            mPetAttrs.Clear();
            m_dicShowPet.Clear();
            PetAnimalConfigs temp;
            for (int i = 0; i < len; i++)
            {
                temp = configs[i];
                // Init runs before the config is stored so its quick-upgrade list is ready for
                // callers.
                temp.Init();
                m_dicShowPet.Add(temp.showIndex, ItemManager.instance.GetItem(temp.itemID));
                mPetAttrs.Add(temp.itemID, temp);
            }
        }
        else
        {
            // On a null or empty load the maps keep their previous contents.
            HowinLog.Error("加载人物配置文件出错");
        }
    }

    /// <summary>
    /// cfg配置更新成功回调函数
    /// </summary>
    /// <param name="cfgName"></param>
    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == Pet_Att_File_Name)
        {
            //重新加载cfg文件
            LoadPetAttrCfg();
        }
    }

    public int getPetCount()
    {
        return mPetAttrs.Count;
    }

    public PetAnimalConfigs getPetAttrsByItemID(int itemID)
    {
        if (mPetAttrs.ContainsKey(itemID))
        {
            return mPetAttrs[itemID];
        }
        return null;
    }

    /// <summary>
    /// Linear scan that returns the first match in dictionary enumeration order, or null.
    /// </summary>
    public PetAnimalConfigs getPetAttrsByItemIDByIndex(int index)
    {
        foreach (KeyValuePair<int, PetAnimalConfigs> kv in mPetAttrs)
        {
            if (kv.Value.showIndex == index)
            {
                return kv.Value;
            }
        }
        return null;
    }

    public static PetManger instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PetManger();
            }
            return _instance;
        }
    }
    public float PlayerSingleRoundCoinAdd()
    {
        return 0;
    }
    public float PlayerUserPropTimeAdd()
    {
        return 0f;
    }
    /// <summary>
    /// 获取人物属性表
    /// </summary>
    /// <returns></returns>
    public List<PetAnimalConfigs> GetPetAttrs()
    {
        // Copies the configs into a new list in dictionary enumeration order.
        List<PetAnimalConfigs> temp = new List<PetAnimalConfigs>();
        IEnumerator<int> it = mPetAttrs.Keys.GetEnumerator();
        while (it.MoveNext())
        {
            temp.Add(mPetAttrs[it.Current]);
        }

        return temp;
    }

    /// <summary>
    /// True when each pet item from Id.PetOne onward has a positive count; an empty table gives
    /// true.
    /// </summary>
    public bool isAllRolepet()
    {
        int len = getPetCount();
        for (int i = 0; i < len; i++)
        {
            if (!(ItemManager.instance.GetItem((int)Id.PetOne + i).Count > 0))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Gives one of each unowned pet and raises any pet below its minLevel to that level.
    /// </summary>
    public void UnlockAllPet()
    {
        int len = getPetCount();
        Item temIem;
        for (int i = 0; i < len; i++)
        {
            temIem = ItemManager.instance.GetItem((int)Id.PetOne + i);
            if (!(temIem.Count > 0))
            {
                ItemManager.instance.AddItem(temIem.itemId, 1);
            }
            PetAnimalConfigs data = this.getPetAttrsByItemID(temIem.itemId);
            if (temIem.Level < data.minLevel)
            {
                ItemManager.instance.UpgradeItemTo(temIem.itemId, data.minLevel);
            }
        }
    }


    private List<IPayData> _IData;
    public List<IPayData> IData
    {
        get
        {
            // Rebuilt only when missing or when the count differs, so a reload with the same
            // number of pets keeps returning the earlier list.
            if (_IData == null || !(_IData.Count == mPetAttrs.Count))
            {
                _IData = (from temp in mPetAttrs select temp.Value as IPayData).ToList();
            }
            return _IData;
        }
    }

    /// <summary>
    /// Same stored value as curPetID.
    /// </summary>
    public int ICurrentID
    {
        get
        {
            return curPetID;
        }
        set
        {
            curPetID = value;
        }
    }

    public List<int> ICurrentIDs
    {
        get
        {
            // Returns null, and the setter ignores its value.
            return null;
        }
        set
        {
        }
    }
}
