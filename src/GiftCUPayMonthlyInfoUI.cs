/*
 * Shows GiftCUPayMonthlyInfoPanel 2000 above the current top panel and hides it on close.
 */
using UnityEngine;

public class GiftCUPayMonthlyInfoUI : MonoBehaviour {
    public static void Show()
    {
        UIManager.instance.ShowPanel("GiftCUPayMonthlyInfoPanel", UIManager.instance.GetTopPanelZ() + 2000);
    }

    public void OnClose() 
    { 
        UIManager.instance.HidePanel("GiftCUPayMonthlyInfoPanel", true);
    }

}
