using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quick-buy prompt: a title, a message, the item's icon and a confirm button (its text given);
/// the callback gets the answer. With autoHide false the caller closes it (after its payment went through).
/// </summary>
public class UIQuickToBuyView : MonoBehaviour
{
    public const string c_name = "UIQuickToBuyView";
    static UIQuickToBuyView instance;

    public Text m_title;
    public Text m_content;
    public Image m_icon;
    public Text m_confirmText;
    public Text m_cancelText;
    public GameObject m_closeButton;

    CallBack_Void_B m_callback;
    bool m_autoHide;

    void Awake() { instance = this; }

    public static void Show(string title, string content, string spriteName, string confirmText, string cancelText, CallBack_Void_B callback,
        bool autoHide = true, bool isShowClose = true, NotEnoughItem notEnough = NotEnoughItem.不做处理)
    {
        UIManager.instance.ShowPanel(c_name);
        instance.init(title, content, spriteName, confirmText, cancelText, callback, autoHide, isShowClose, notEnough);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(c_name, false);
    }

    void init(string title, string content, string spriteName, string confirmText, string cancelText, CallBack_Void_B callback, bool autoHide, bool isShowClose, NotEnoughItem notEnough)
    {
        m_title.text = title;
        m_content.text = content;
        GameHelper.SetSpriteCustom(m_icon, spriteName);
        m_confirmText.text = confirmText;
        m_cancelText.text = string.IsNullOrEmpty(cancelText) ? "取 消" : cancelText;
        m_closeButton.SetActive(isShowClose);
        m_callback = callback;
        m_autoHide = autoHide;
    }

    public void OnConfirm() { Answer(true); }

    public void OnCancel() { Answer(false); }

    void Answer(bool ok)
    {
        if (m_autoHide || !ok) Hide();
        if (m_callback != null) m_callback(ok);
    }
}
