/*
 * Shows a tip panel with a message and an item's sprite; Show needs Awake to have set the static
 * instance first, and closing returns to the menu scene.
 */
using UnityEngine;

public class BuyItemTipUI : MonoBehaviour
{

    public UILabel tipInfo;
    public UISprite itemSprite;
    private const string Name = "BuyItemTipPanel";
    public static BuyItemTipUI instance; 
    void Awake()
    {
        instance = this;
    }

    public static void Show(int itemid, string tipinfo)
    {
        UIManager.instance.ShowPanel(Name);
        instance.ShowPage(itemid, tipinfo);
    }

    public void ShowPage(int itemid, string tipinfo)
    {
        tipInfo.text = tipinfo;
        itemSprite.spriteName = ItemManager.instance.GetItem(itemid).spriteName;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name);
        LTUIInterface.instance.GotoMenuScene(OnMenuLoaded);
        UIManager.instance.HidePanel("GameRunPanel");
    }
    void OnMenuLoaded()
    {
        Debug.Log("GameOverUI : OnMenuLoaded");
        UIManager.instance.HidePanel("GameOverPanel");
        // Runs after the menu scene has loaded, so an object named Start must exist there and
        // handle BackZoomIn.
        GameObject.Find("Start").SendMessage("BackZoomIn"); 
    }

}
