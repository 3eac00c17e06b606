/*
 * Toggles a tab button between its normal and pressed visuals. The button shows pressed when its
 * m_tag matches the page type, and normal otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayTwiceBtn : MonoBehaviour
{
    /// <summary>
    /// 普通状态显示
    /// </summary>
    public GameObject m_normalStatus;
    /// <summary>
    /// 按下的状态显示
    /// </summary>
    public GameObject m_pressStatus;

    /// <summary>
    /// 标记
    /// </summary>
    public string m_tag;

    public void Init(PayPosCustom  payPosCustom)
    {
        // Maps pages to tags: weapon page to "weapon", wing page to "wing", TAG_BOUKN_CAST to
        // "pet". Any other page type leaves both visuals as they are.
        switch (payPosCustom)
        {
            case PayPosCustom.TAG_WEAPON_PAGE:
                m_normalStatus.SetActive(m_tag != "weapon");
                m_pressStatus.SetActive(m_tag == "weapon");
               break;
            case PayPosCustom.TAG_WING_PAGE:
                m_normalStatus.SetActive(m_tag != "wing");
                m_pressStatus.SetActive(m_tag == "wing");
                break;
            case PayPosCustom.TAG_BOUKN_CAST:
                m_normalStatus.SetActive(m_tag != "pet");
                m_pressStatus.SetActive(m_tag == "pet");
                break;
        }

    }
}
