/*
 * Loads per-item combat value records from a config list into a dictionary keyed by item id, and
 * sums combat value for the current role and current pet. Initialize must run before any lookup.
 * LoadConfig passes OnLoadConfig to FileUtil.loadConfig, and OnLoadConfig runs the load again when
 * it is called back with this config's name. Each record's base value plus its per-level increment
 * times the level of the matching ItemManager item gives that item's contribution.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One config entry: the base combat value and the per-level increment for the item whose id equals
/// itemid.
/// </summary>
public class FightValueData
{
    public int itemid;
    public string name;
    public int baseCombatValue ;
    public int addLevelValue ;
}
public class FightValueManger : MonoBehaviour {
    private const string FIGHTVALUECONFIGNAME = "FightValueConfig";
    public static FightValueManger instance;
    private Dictionary<int, FightValueData> m_DicFightValue = new Dictionary<int, FightValueData>();

    void Awake()
    {
        // Only the first instance to wake is kept in the static field; later ones leave it
        // unchanged.
        if (instance == null)
        {
            instance = this;
            
        }
    }

    public void Initialize()
    {
        LoadConfig();
    }


    void LoadConfig()
    {
        List<FightValueData> configs = new List<FightValueData>();

        FileUtil.loadConfig<List<FightValueData>>(FIGHTVALUECONFIGNAME, ref configs, OnLoadConfig, false);
        if (configs != null && configs.Count > 0)
        {
            int num = configs.Count;
            for (int i = 0; i < num; i++)
            {
                // With duplicate ids the later entry replaces the earlier one. In the else branch
                // the placeholder FightValueData is overwritten immediately by the config entry.
                if (m_DicFightValue.ContainsKey(configs[i].itemid))
                {
                    m_DicFightValue[configs[i].itemid] = configs[i];
                }
                else
                {
                    m_DicFightValue.Add(configs[i].itemid, new FightValueData());
                    m_DicFightValue[configs[i].itemid] = configs[i];
                }
            }
        }
        else
        {
            // A null or empty list only logs, and the dictionary keeps whatever it already held.
            Debug.LogError("wrong");
        }

    }

    void OnLoadConfig(string _name)
    {
        // Callbacks for other config names are ignored, so only this config triggers a reload.
        if (_name.CompareTo(FIGHTVALUECONFIGNAME) == 0)
        {
            LoadConfig();
        }
    }

    public FightValueData GetFightValueData(int _itemId)
    {
        if (m_DicFightValue.ContainsKey(_itemId))
        {
            return m_DicFightValue[_itemId];
        }
        else
        {
            Debug.LogError("wrong");
            // Callers receive null for an unknown id, which GetTotalFightValue leaves out of
            // the total.
            return null;
        }
    }

    
    public int GetTotalFightValue()
    {
        // The role id serves both as the ItemManager item id, which supplies the level, and as the
        // config key.
        int totalValue = 0;

        //人物
        Item _item = ItemManager.instance.GetItem(RoleManager.instance.cur_RoleId);
        FightValueData _data = GetFightValueData(RoleManager.instance.cur_RoleId);
        Debug.LogError("_item :"+ _item);
        Debug.LogError("_data :" + _data);
        

        // For example, base 100, increment 10 and item level 3 give 100 + 3 * 10 = 130.
        if (_data != null)
            totalValue = _data.baseCombatValue + _item.Level * _data.addLevelValue;
        //宠物
        if (PetManager.instance.cur_PetId > 0)
        {
            _item = ItemManager.instance.GetItem(PetManager.instance.cur_PetId);
            _data = GetFightValueData(PetManager.instance.cur_PetId);
            if (_data != null)
                totalValue = totalValue + _data.baseCombatValue + _item.Level * _data.addLevelValue;
        }
        

        return totalValue;
    }

    /// <summary>
    /// Writes two identical sample entries with itemid 100 under the config name. After loading,
    /// the dictionary holds one entry for 100 because the duplicate replaces the first.
    /// </summary>
    [ContextMenu("创建战斗力xml")]
    public void CreateFihgtXml()
    {
        List<FightValueData> testConfigS = new List<FightValueData>();
        FightValueData data = new FightValueData();
        FightValueData data2 = new FightValueData();

        data.itemid = 100;
        data.name = "熊大";
        data.baseCombatValue = 100;
        data.addLevelValue = 10;
        data2.itemid = 100;
        data2.name = "熊大";
        data2.baseCombatValue = 100;
        data2.addLevelValue = 10;

        testConfigS.Add(data);
        testConfigS.Add(data2);

        FileUtil.writeConfigToFile<List<FightValueData>>(FIGHTVALUECONFIGNAME, testConfigS, false);
    }
}
