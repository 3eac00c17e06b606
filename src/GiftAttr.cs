/*
 * Per-item gift settings read from config, with a lazily cached Item and a check for whether the
 * item is held. init must run after loading to split GiftContent, and an empty GiftContent leaves
 * the parts array null.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public partial class GiftAttr
{
    public int itemID;
    public int unlockPayID;
    public string packageTag;
    public int isGiftItemOnce;
    public string GiftContent;
    public string GiftFirstBuy;
    public int isBuyOnce;

    private Item m_Item;

    private string[] m_GiftContents; //itemId_itemCount,...
    private int m_ContentCount;

    public string channelTag = "CM";

    public void init()
    {
        if(!string.IsNullOrEmpty(GiftContent))
        {
            m_GiftContents = GiftContent.Split(',');
        }
    }

    public Item Iitem
    {
        get
        {
            if (m_Item == null)
            {
                m_Item = ItemManager.instance.GetItem(itemID);                
            }

            return m_Item;
        }
    }

    /// <summary>
    /// True once the player holds at least one of itemID.
    /// </summary>
    public bool isGet()
    {
        return Iitem.Count > 0;
    }

    


}
