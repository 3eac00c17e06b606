/*
 * A plain data record holding an ID, the minimum and maximum interval and a price, each starting
 * at zero; init is empty.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class CallsItem
{
    public int ID = 0;
    public int minInterval = 0;                           //最小间隔
    public int maxInterval = 0;                          //最大间隔
    public int price = 0;                               //价格
    
    public void init()
    {

    }
};
