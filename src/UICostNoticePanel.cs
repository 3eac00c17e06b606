/*
 * Shows a cost confirmation dialog with a message and a count. It reports the choice through the
 * callback: true on confirm, false on close without confirming. The flag keeps OnClose from
 * reporting false after a confirm.
 */
using UnityEngine;

public class UICostNoticePanel : MonoBehaviour {

    private const string Name = "UICostNoticePanel";
    private static UICostNoticePanel instance;

    private bool flag = false;

    public UILabel labMessage;
    public UILabel labCostCount;

    private CallBack_Void_B callback;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string message,CallBack_Void_B callback,int count, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.ShowPage(message, callback,count);
    }

    private void ShowPage(string message, CallBack_Void_B callback, int count)
    {
        // The flag is reset on each show, so a closed dialog reports false again.
        flag = false;
        labMessage.text = message;
        labCostCount.text = count.ToString();
        this.callback = callback;
    }

    public void OnConfirm()
    {
        flag = true;
        // OnClose runs first and sees flag set, so it skips the false call. The saved callback
        // then receives true after the panel is hidden.
        CallBack_Void_B confirmed = callback;
        OnClose();
        if (confirmed != null)
        {
            confirmed(true);
        }
    }

    public void OnClose()
    {
        if (!flag)
        {
            if (callback != null)
            {
                callback(false);
            }
        }
        UIManager.instance.HidePanel(Name, false);
    }
}
