using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The common question dialog: title, message, an icon and a yes and (if given) a no button; the caller's
/// callback gets the answer as (int)Result. The dialog stays open until the caller hides it, unless
/// hideOnYes/hideOnNo ask it to close itself on that answer.
/// </summary>
public class UIUniversalView : IptvPanel
{
    public enum Result { yes, no }

    public const string Name = "UIUniversalView";
    public static UIUniversalView instance;

    public Text m_title;
    public Text m_message;
    public Image m_icon;
    public Text m_yesText;
    public Text m_noText;
    public GameObject m_noButton;
    public GameObject m_closeButton;

    CallBack_Void_I m_callback;
    bool m_hideOnYes;
    bool m_hideOnNo;

    void Awake()
    {
        instance = this;
    }

    public static void Show(string title, string message, string iconSprite, string yesText, string noText, CallBack_Void_I callback,
        bool showClose = false, bool hideOnYes = false, bool hideOnNo = false, int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.init(title, message, iconSprite, yesText, noText, callback, showClose, hideOnYes, hideOnNo);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    void init(string title, string message, string iconSprite, string yesText, string noText, CallBack_Void_I callback, bool showClose, bool hideOnYes, bool hideOnNo)
    {
        m_title.text = title;
        m_message.text = message;
        ImageUtil.SetSprite(m_icon, iconSprite);
        m_yesText.text = yesText;
        m_noButton.SetActive(noText != null);
        m_noText.text = noText ?? "";
        m_closeButton.SetActive(showClose);
        m_callback = callback;
        m_hideOnYes = hideOnYes;
        m_hideOnNo = hideOnNo;
    }

    public void OnClickYes() { Answer(Result.yes, m_hideOnYes); }

    public void OnClickNo() { Answer(Result.no, m_hideOnNo); }

    public override void Cancel() { OnClickNo(); }

    void Answer(Result result, bool hide)
    {
        if (hide) Hide();
        if (m_callback != null) m_callback((int)result);
    }
}
