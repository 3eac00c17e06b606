/*
 * Shows and hides the panel named GiftCUPayMonthlyInfoPanel, placing it 200 above the current top
 * panel.
 */
using UnityEngine;

public class GiftCMPayMonthlyInfoUI : MonoBehaviour {

    public static void Show()
    {
        UIManager.instance.ShowPanel("GiftCUPayMonthlyInfoPanel", UIManager.instance.GetTopPanelZ() + 200);
    }
    public void OnClose() 
    {
        UIManager.instance.HidePanel("GiftCUPayMonthlyInfoPanel", true);
    }
}
