/*
 * Show opens the gift panel 500 above the current top panel, then sets the task on the instance
 * that Awake stored; OnClose hides the panel.
 */
using UnityEngine;

/// <summary>The gift of a level task.</summary>
public class TaskGiftUI : MonoBehaviour
{
    public const string Name = "TaskGiftPanel";
    public static TaskGiftUI instance;
    public UITaskMessage task;
    void Awake()
    {
        instance = this;
    }

    public static void Show(UITaskMessage task)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        instance.task = task;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
