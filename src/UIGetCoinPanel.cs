/*
 * Shows a message with confirm and close actions reported through a bool callback. Confirm hides
 * the panel first and calls back with true afterwards; a plain close calls back with false before
 * hiding.
 */
using UnityEngine;

public class UIGetCoinPanel : MonoBehaviour
{
    private const string Name = "UIGetCoinPanel";
    private static UIGetCoinPanel instance;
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
    /// flag is cleared straight after the hide, so a later plain close reports false again even
    /// without a new Show.
    /// </summary>
    public void OnConfirm()
    {
        flag = true;
        OnClose();
        flag = false;
        if (showCallback != null)
        {
            showCallback(true);
        }
    }

    public void OnClose()
    {
        // flag is true only while a confirm closes the panel, so that close does not send false.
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
