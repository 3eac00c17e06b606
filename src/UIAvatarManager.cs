/*
 * Keeps the avatar table loaded from the "avatarCfg" config, both as a map keyed by id and as an
 * ordered list. The static constructor loads it before first use, and the config callback reloads
 * it whenever that config is updated; Initialize itself does nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIAvatarManager
{

    const string AvatarCfgName = "avatarCfg";

    static Dictionary<int, AvatarItem> avatars = new Dictionary<int, AvatarItem>();

    static List<AvatarItem> avatarItems = new List<AvatarItem>();

    static AvatarItem EmptyAvatar = new AvatarItem() { id = -1, spriteName = "" };




    static UIAvatarManager() {
        LoadCfg();
    }

    /// <summary>
    /// An empty or missing config keeps the previous table, and a duplicate id makes Dictionary.Add
    /// throw partway through.
    /// </summary>
    static void LoadCfg() {
        List<AvatarItem> cfg = new List<AvatarItem>();
        FileUtil.loadConfig(AvatarCfgName,ref cfg,OnCfgUpdate);
        if (cfg != null && cfg.Count > 0) {
            int totalNum = cfg.Count;
            avatars.Clear();
            avatarItems.Clear();
            for (int i = 0; i < totalNum; i++)
            {
                avatars.Add(cfg[i].id, cfg[i]);
                avatarItems.Add(cfg[i]);
            }
        }
    }

    static void OnCfgUpdate(string cfgName) {
        if (cfgName == AvatarCfgName) {
            LoadCfg();
        }
    }

    public static void Initialize() { 
    }


    /// <summary>
    /// Unknown ids return a shared placeholder with id -1 and an empty sprite name.
    /// </summary>
    public static AvatarItem GetAvatar(int avatarId)
    {
        if (avatars.ContainsKey(avatarId))
        {
            return avatars[avatarId];
        }
        return EmptyAvatar;
    }

    public static List<AvatarItem> GetAllAvatars()
    {
        return avatarItems;
    }


    /// <summary>
    /// Picks a key from 1 to Count, so ids must run from 1 to Count without gaps.
    /// </summary>
    public static int GetRandomAvatarId()
    {
        return avatars[UnityEngine.Random.Range(1, avatars.Count + 1)].id;
    }

    public static void CreateDefaultAvatarCfg()
    {
        List<AvatarItem> cfgData = new List<AvatarItem>();
        cfgData.Add(new AvatarItem());
        cfgData.Add(new AvatarItem());
        cfgData.Add(new AvatarItem());
        FileUtil.writeConfigToFile(AvatarCfgName, cfgData);
    }
}


[Serializable]
public class AvatarItem {
    public int id = 0;
    public string spriteName = "";
}
