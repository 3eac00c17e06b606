/*
 * Declares plain data holders: UI references for one red-paper entry, a distance record with
 * interval bounds and a price, and a reward item whose fields start at 1 except payID.
 */
using System;
using UnityEngine;
using LitJson;
using UnityEngine.UI;

[System.Serializable]
public class RedPaperItemData
{
    public Text m_labelDescription;
    public Image m_spriteIcon;
    public GameObject m_objectItem;
    public Text m_labelName;
};
public class RedPaperDistance
{
    public int ID = 0;
    public int minInterval = 0;                           //最小间隔
    public int maxInterval = 0;                          //最大间隔
    public int price = 0;                               //价格

    public void init()
    {
       
    }
}

public class RedPaperItem
{
    public int ID = 1;
    public int rewardID = 1;
    public int rewardNumber = 1;
    public int goal = 1;
    public int payID = 0;
    public void init()
    {

    }
}
