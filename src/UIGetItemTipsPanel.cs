/*
 * Pops up an item gain. The item is added to the inventory as soon as the panel shows, and its
 * icon and its name with count are displayed. A coroutine then hides the panel after ShowTime
 * seconds and runs the close callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGetItemTipsPanel : MonoBehaviour
{
    private const string Name = "UIGetItemTipsPanel";
    private static UIGetItemTipsPanel instance;

    public float ShowTime = 2f;
    public UISprite Icon;
    public UILabel Count;

    private CallBack_Void closeCallback;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示物品
    /// </summary>
    /// <param name="item"></param>
    /// <param name="callback">弹出界面隐藏后调用的方法</param>
    /// <param name="depth"></param>
    public static void Show(Item item, CallBack_Void callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage(item, callback);
    }

    void initPage(Item item, CallBack_Void callback)
    {
        closeCallback = callback;
        ItemManager.instance.AddItem(item.itemId, item.Count);
        // Example: 6 coins show the bag sprite, while 5 coins or any other item show the item's
        // own sprite.
        if (item.itemId == (int)ItemId.金币 && item.Count > 5)
        {//5个以上显示袋子
            Icon.spriteName = "shop_cash2";
        }
        else
        {
            Icon.spriteName = item.spriteName;
        }
        Icon.SetMaxScale(70);
        Count.text = item.name + " ×" + item.Count;//名称+数量
        // Started by name. WaitForSeconds counts scaled time, so the panel stays up while
        // Time.timeScale is 0.
        StartCoroutine("closePanel");
    }

    IEnumerator closePanel()
    {
        yield return new WaitForSeconds(ShowTime);
        UIManager.instance.HidePanel(Name, false);
        if (closeCallback != null)
        {
            closeCallback();
        }
    }
}
