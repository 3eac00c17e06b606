/*
 * Shows a message and reports the player's answer through a bool callback: true when confirmed,
 * false for any other close.
 */
using UnityEngine;

public class UIExchangeTipsPanel : MonoBehaviour
{
    private const string Name = "UIExchangeTipsPanel";
    private static UIExchangeTipsPanel instance;
    public UILabel LabTIps;

    private bool flag = false;
    private CallBack_Void_B showCallback;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string message, CallBack_Void_B callback = null, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.showCallback = callback;
        instance.flag = false;
        instance.initePage(message);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    void initePage(string msg)
    {
        LabTIps.text = msg;
    }

    /// <summary>
    /// The true callback runs before the panel hides. OnClose then sees flag set and skips the
    /// false callback.
    /// </summary>
    public void OnConfirm()
    {
        flag = true;
        if (showCallback!=null) {
            showCallback(true);
        }
        OnClose();
    }

    public void OnClose()
    {
        // flag is cleared on each Show, so only the close that follows a confirm skips the
        // false callback.
        if (!flag)
        {
            if (showCallback != null)
            {
                showCallback(false);
            }
        }
        UIManager.instance.HidePanel(Name, false);
    }
}
