/*
 * Displays one bottom-bar slot of the main screen. init pulls the slot data from a callback.
 * Refresh then picks the button sprite and which marker objects are visible from the data's type,
 * and RefreshInfo shows the item's icon. setFlags can later toggle the upgrade marker by deal
 * reason. init must run before getData or Refresh, since m_data is only assigned there.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainBottomButton : MonoBehaviour
{
    public Image m_spriteItem;
    public Sprite m_spriteNameUnequiped;
    public Sprite m_spriteNameEquiped;
    public Button m_button;
    private UIMainBottomButtonData m_data;

    public GameObject m_objectNormalUpgrade;
    public GameObject m_objectFlag;
    public GameObject m_objectUpgrade;

    public void init(Callback_UIMainBottomButtonDta_V callback)
    {
        // The callback is invoked once per init call, and its result is kept as the slot's data.
        m_data = callback();

        m_objectFlag.SetActive(false);

        Refresh();
    }
    public void setFlags(DealReason type)
    {
        switch (type)
        {
            // Only COIN shows the upgrade marker. DIAMOND and every other reason hide it.
            case DealReason.COIN:
                {
                    m_objectUpgrade.SetActive(true);
                }
                break;
            case DealReason.DIAMOND:
                {
                    m_objectUpgrade.SetActive(false);
                }
                break;
            default:
                m_objectUpgrade.SetActive(false);
                break;
        }
    }
    public UIMainBottomButtonData getData()
    {
        return m_data;
    }

    private void Refresh()
    {
        // Only Equiped uses the equipped sprite and shows the flag. Upgrade and any unlisted type
        // show the normal-upgrade marker, and Unequiped shows no marker.
        switch (m_data.type)
        {
            case UIMainBottomButtonType.Equiped:
                {
                    GameHelper.SetSpriteCustom(m_button, m_spriteNameEquiped);

                    m_objectNormalUpgrade.SetActive(false);
                    m_objectFlag.SetActive(true);
                    m_objectUpgrade.SetActive(false);
                }
                break;
            case UIMainBottomButtonType.Unequiped:
                {
                    GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);

                    m_objectNormalUpgrade.SetActive(false);

                    m_objectUpgrade.SetActive(false);
                    m_objectFlag.SetActive(false);
                }
                break;
            case UIMainBottomButtonType.Upgrade:
                {
                    GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);

                    m_objectFlag.SetActive(false);
                    m_objectNormalUpgrade.SetActive(true);

                    m_objectUpgrade.SetActive(false);

                }
                break;
            default:
                {
                    GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);

                    m_objectFlag.SetActive(false);
                    m_objectNormalUpgrade.SetActive(true);
                    m_objectUpgrade.SetActive(false);
                }
                break;
        }

        RefreshInfo();
    }

    private void RefreshInfo()
    {
        // With no item the icon image is hidden entirely.
        if (m_data.item == null)
        {
            m_spriteItem.gameObject.SetActive(false);
        }
        else
        {
            m_spriteItem.gameObject.SetActive(true);

            // Companions use their head icon. Any other item must implement IItemData, or the cast
            // below throws.
            CompanionConfig companionConfig = m_data.item as CompanionConfig;
            if (companionConfig != null)
            {
                GameHelper.SetSpriteCustom(m_spriteItem, companionConfig.headIcon);
            }
            else
            {
                GameHelper.SetSpriteCustom(m_spriteItem, ((IItemData)m_data.item).Iitem.spriteName);
            }
        }
    }
}
