using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pay button: its label and the price of its pay-table row while its condition holds; otherwise the
/// "max" label on a disabled button, or no button when there is no such label. NotCost and Text show no
/// price; level is the count (levels left, current level) shown beside an upgrade's price.
/// </summary>
public class ButtonPayConfig : MonoBehaviour
{
    public Button m_Button;
    public Text m_TextLabel;
    public PayPriceHelper m_Price;
    public Text m_TextLevel;

    public int m_PayConfigId;
    public TypeButtonPay m_Type = TypeButtonPay.None;

    public void init(int? payConfigId, CallBack_Bool_V isEnable, string text, string textMax = null, TypeButtonPay type = TypeButtonPay.Pay, int level = 0)
    {
        m_PayConfigId = payConfigId ?? -1;
        m_Type = type;
        bool enable = isEnable == null || isEnable();
        gameObject.SetActive(enable || textMax != null);
        m_Button.interactable = enable;
        m_TextLabel.text = enable ? text : textMax;
        bool showPrice = enable && type != TypeButtonPay.NotCost && type != TypeButtonPay.Text;
        if (showPrice)
        {
            m_Price.SetPrice(m_PayConfigId, type != TypeButtonPay.Icon);
        }
        else
        {
            m_Price.gameObject.SetActive(false);
        }
        m_TextLevel.text = showPrice && level > 0 ? level.ToString() : "";
    }

    /// <summary>Shows what another pay button shows (a dialog's buy button standing for the button that opened it).</summary>
    public void init(ButtonPayConfig other)
    {
        int level;
        int.TryParse(other.m_TextLevel.text, out level);
        init(other.m_PayConfigId, () => other.m_Button.interactable, other.m_TextLabel.text, other.m_TextLabel.text, other.m_Type, level);
    }
}
