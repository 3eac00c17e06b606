/*
 * Holds a singleton that loads health configuration entries into a list and an id-keyed
 * dictionary, and keeps a persisted one-shot flag. Awake registers the instance, clears the flag
 * and reads the config; a successful result sets the flag and GetGiveResult consumes it, returning
 * true once before clearing it. A config-update callback re-reads the file when the updated name
 * matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialMonsterGeneratorManager : MonoBehaviour
{
    /*话费怪生命值配置文件相关*/
    public List<HuaFeiMonsterHealthConfig> HuaFeiMonsterHealthConfigList;
    /// <summary>
    /// Rebuilt from the list on each read; ids must be unique because Dictionary.Add throws on a
    /// duplicate.
    /// </summary>
    public Dictionary<int, HuaFeiMonsterHealthConfig> HuaFeiMonsterHealthConfigDict;

    public GameObject SpecialMonsterPrefab = null;
    public static SpecialMonsterGeneratorManager instance;

    /// <summary>
    /// Backed by a saved player value, so every get and set goes through PlayerUtils under one key.
    /// </summary>
    private int giveTo100
    {
        get
        {
            return PlayerUtils.GetInt("HuaFei_GiveTo100", 0);
        }
        set
        {
            PlayerUtils.Save("HuaFei_GiveTo100", value);
        }
    }


    void Awake()
    {
        instance = this;
        giveTo100 = 0;
        ReadHuaFeiMonsterHealthConfigFile();
    }

    void OnDisable()
    {
        giveTo100 = 0;
    }

    public void BeginGetGiveResult()
    {
    }

    void OnGotResult(bool result)
    {

        if (result)
        {
            giveTo100 = 1;
        }
    }

    public bool GetGiveResult()
    {
        if (giveTo100 == 1)
        {
            giveTo100 = 0;
            return true;
        }
        return false;
    }

    [ContextMenu("创建话费怪生命值配置文件")]
    public void CreateHuaFeiMonsterHealthConfigFile()
    {
        HuaFeiMonsterHealthConfigList = new List<HuaFeiMonsterHealthConfig>();
        HuaFeiMonsterHealthConfig hfmhc = new HuaFeiMonsterHealthConfig();
        HuaFeiMonsterHealthConfigList.Add(hfmhc);
        // Writes a single default entry, id 0 with health 1000.
        FileUtil.writeConfigToFile<List<HuaFeiMonsterHealthConfig>>("HuaFeiMonsterHealthConfigList", HuaFeiMonsterHealthConfigList);
    }

    //读取话费怪生命值配置表
    //读取方式绕开通用方式
    private void ReadHuaFeiMonsterHealthConfigFile()
    {
        FileUtil.loadConfig<List<HuaFeiMonsterHealthConfig>>("HuaFeiMonsterHealthConfigList", ref HuaFeiMonsterHealthConfigList, OnCfgUpdateResult,false);

        HuaFeiMonsterHealthConfigDict = new Dictionary<int, HuaFeiMonsterHealthConfig>();
        for (int i = 0; i < HuaFeiMonsterHealthConfigList.Count; i++)
        {
            HuaFeiMonsterHealthConfigDict.Add(HuaFeiMonsterHealthConfigList[i].id, HuaFeiMonsterHealthConfigList[i]);
        }
    }

    void OnCfgUpdateResult(string param)
    {
        if (param == "HuaFeiMonsterHealthConfigList") ReadHuaFeiMonsterHealthConfigFile();
    }
}

public class HuaFeiMonsterHealthConfig
{
    public int id = 0;
    public int health = 1000;
}
