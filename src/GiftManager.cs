/*
 * Keeps gift settings keyed by item id, loaded from the GiftConfig file and loaded again when that
 * config reports an update. Lookups by id or by channel tag read only this dictionary, so
 * Initialize must have run first.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class GiftManager : MonoBehaviour {
    public const string GIFTCONFIGNAME = "GiftConfig";

    public static GiftManager instance;

    public Dictionary<int, GiftAttr> m_DicGiftAttr = new Dictionary<int, GiftAttr>();

    void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        LoadConfig();
    }

    private void LoadConfig()
    {
        int c;

        List<GiftAttr> giftCfg = new List<GiftAttr>();

        FileUtil.loadConfig<List<GiftAttr>>(GIFTCONFIGNAME, ref giftCfg, OnLoadConfig);
        // An empty or missing list only logs an error and leaves earlier entries in place.
        if (giftCfg != null && giftCfg.Count > 0)
        {
            c = giftCfg.Count;
            for (int i = 0; i < c; ++i)
            {
                giftCfg[i].init();

                // Each entry is split by init, and for a repeated itemID the last one in the list
                // wins. The GiftAttr created on add is replaced at once.
                if (!m_DicGiftAttr.ContainsKey(giftCfg[i].itemID))
                {
                    m_DicGiftAttr.Add(giftCfg[i].itemID, new GiftAttr());
                    m_DicGiftAttr[giftCfg[i].itemID] = giftCfg[i];
                }
                else
                {
                    m_DicGiftAttr[giftCfg[i].itemID] = giftCfg[i];
                }
            }
        }
        else
        {
            Debug.LogError("wrong");
        }
    }

    void OnLoadConfig(string _name)
    {
        if (_name.CompareTo(GIFTCONFIGNAME) == 0)
        {
            LoadConfig();
        }
    }

    public GiftAttr GetGiftAttrBuyItemID(int _id)
    {
        if (m_DicGiftAttr.ContainsKey(_id))
        {
            return m_DicGiftAttr[_id];
        }

        // An unknown id logs an error and returns null, so callers must check the result.
        Debug.LogError("wrong");
        return null;
    }
    /// <summary>
    /// 返回所有属于这个channel的支付点列表
    /// </summary>
    /// <param name="_tag"></param>
    /// <returns></returns>
    public List<GiftAttr> GetGiftAttrByChannelTag(string _tag)
    {
        var re = new List<GiftAttr>();
        // Order follows dictionary enumeration, and channelTag is "CM" unless the config sets it.
        foreach (var item in m_DicGiftAttr)
        {
            if (item.Value.channelTag == _tag)
            {
                re.Add(item.Value);
            }
        }
        return re;
    }

    [ContextMenu("创建xml")]
    public void CreateGiftXml()
    {
        // Editor context menu: writes a one-entry sample list under GIFTCONFIGNAME.
        List<GiftAttr> gifts = new List<GiftAttr>();

        GiftAttr s = new GiftAttr();
        s.itemID = 301;
        s.unlockPayID = 56;
        s.packageTag = "Gift_Apple";
        s.isGiftItemOnce = 0;
        s.GiftContent = "9_60";
        s.isBuyOnce = 0;
        gifts.Add(s);

        FileUtil.writeConfigToFile(GIFTCONFIGNAME, gifts);
    }
}
