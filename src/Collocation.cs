/*
 * Defines a serializable character stat record and a lazily created singleton that indexes
 * collocation configs by itemID. The first read of instance builds the manager and loads the
 * CollocationAttrs list through FileUtil, calling init on each entry before storing it.
 * OnCfgUpdateResult is handed to the loader as its callback and rebuilds the dictionary when the
 * reported name matches that file. Lookups either go straight by itemID or scan for a config whose
 * itemIDA, itemIDB or itemIDC matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
public class CharacterAttr
{
    public int id = 0; //暂时无用
    public int bloodValue = 0;
    public int attackValue = 0;
    public int defenseValue = 0;

    public string desc = "";

    public void Init()
    {
       
    }
}
public class CollocationManager {
    private static CollocationManager s_instance = null;

    public static CollocationManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new CollocationManager();
                s_instance.init();
            }
            return s_instance;
        }
    }

    Dictionary<int, CollocationConfig> m_dicColloction=new Dictionary<int,CollocationConfig>()  ;
    const string c_fileNameCollocation = "CollocationAttrs";

    private void init()
    {
        LoadConfig();
    }

    void LoadConfig()
    {
        // Clearing first lets a reload replace the entries; without it, Add would throw on keys
        // left over from the previous load.
        m_dicColloction.Clear();
        List<CollocationConfig> listCfg = new List<CollocationConfig>();
        FileUtil.loadConfig<List<CollocationConfig>>(c_fileNameCollocation, ref listCfg, OnCfgUpdateResult, false);
        foreach(CollocationConfig cfg in listCfg)
        {
            cfg.init();
            // Add throws on a repeated itemID, so each config in the file needs its own itemID.
            m_dicColloction.Add(cfg.itemID, cfg);
        }
    }

    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals(c_fileNameCollocation))
        {
            LoadConfig();
        }
    }
    public CollocationConfig getCollocationByBuyItemID(int buyItemID)
    {
        // Returns the first match in the dictionary's enumeration order, or null when no config
        // lists the ID in any of its three slots.
        foreach (KeyValuePair<int, CollocationConfig> pair in m_dicColloction)
        {
            if (pair.Value.itemIDA == buyItemID || pair.Value.itemIDB == buyItemID || pair.Value.itemIDC == buyItemID)
            {
                return pair.Value;
            }
        }
        return null;
    }
    public CollocationConfig getCollocationByItemID(int itemID)
    {
        if (m_dicColloction.ContainsKey(itemID))
        {
            return m_dicColloction[itemID];
        }
        return null;
    }
}
