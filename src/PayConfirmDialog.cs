/*
 * Show raises the panel 500 above the current top panel, fills its text and icon from the
 * ItemManager entry for itemId, and remembers the listener. Both buttons first close the panel
 * with a click sound, and only then notify the listener. A listener that opens the dialog again is
 * therefore not hidden by this close.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>The purchase prompt: what is lacking and how many, OK or Cancel, told to the listener.</summary>
public class PayConfirmDialog : MonoBehaviour
{
    public const string Name = "currentUI/PayConfirmDialog";
    public static PayConfirmDialog instance;

    public Text textMessage;
    public Image imgItem;
    public Text textCount;
    private OnConfirmPaymentListener m_Listener;

    void Awake()
    {
        instance = this;
    }

    public static void Show(ItemID itemId, string message, int count, OnConfirmPaymentListener listener)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        Item item = ItemManager.instance.GetItem(itemId);
        instance.m_Listener = listener;
        // An empty message becomes the item's name followed by a fixed shortage prompt.
        instance.textMessage.text = string.IsNullOrEmpty(message) ? item.name + "不足，是否立即购买?" : message;
        // A count of 0 or less leaves the count line blank; 5 shows the item name followed by x5.
        instance.textCount.text = count > 0 ? item.name + "x" + count : "";
        ImageUtil.SetSprite(instance.imgItem, item.spriteName);
    }

    public void OnClickOK()
    {
        Close();
        if (m_Listener != null) m_Listener.OnConfirm();
    }

    public void OnClickCancel()
    {
        Close();
        if (m_Listener != null) m_Listener.OnCancel();
    }

    private void Close()
    {
        MusicManager.instance.PlayButtonClick();
        UIManager.instance.HidePanel(Name);
    }
}
