/*
 * Fills a map button's icon, name text and lock icon from the role, wing or pet data picked by
 * m_payPosCustom. In each branch, m_cdIcon shows when the item's isGet() is false and m_icon shows
 * only when it is true. Nothing happens unless Init gets a positive index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapButton : MonoBehaviour
{
    public Image m_icon;
    public Image m_cdIcon;
    public Text m_name;

    public string m_noName;

    public PayPosCustom m_payPosCustom;

    public void Init(int showIndex)
    {
        // A zero or negative index leaves every widget as it was.
        if (showIndex > 0)
        {
            switch (m_payPosCustom)
            {
                case PayPosCustom.Equipment:
                    var attrE = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
                    var cfg = EquipmentManage.instance.getEquipmentByItemID(attrE.getCurWeaponItemID());
                    // Equipment always shows its real name, even when it is not owned.
                    m_name.text = cfg.Iitem.name;
                    m_cdIcon.gameObject.SetActive(!cfg.isGet());

                    GameHelper.SetSpriteCustom(m_icon, cfg.smallLogo);
                    m_icon.gameObject.SetActive(cfg.isGet());
                    break;
                case PayPosCustom.UseWing:
                    var attrW = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
                    // The wing is looked up by the role attributes' own showIndex, not by the
                    // argument.
                    var cfgW = WingManger.instance.getWingAttrsByItemIDByIndex(attrW.showIndex);
                    // Unowned wings show the m_noName placeholder instead of their name.
                    m_name.text = cfgW.isGet() ? cfgW.Iitem.name : m_noName;
                    m_cdIcon.gameObject.SetActive(!cfgW.isGet());

                    GameHelper.SetSpriteCustom(m_icon, cfgW.WingIcon);
                    m_icon.gameObject.SetActive(cfgW.isGet());
                    break;
                case PayPosCustom.UsePet:
                    // The pet branch ignores showIndex and reads the pet manager's current entry.
                    // With no current pet it falls back to the placeholder name, shows the lock
                    // and hides the icon.
                    if (GameHelper.isEmptyCurrent(PetManger.instance) == false)
                    {
                        var cfgP = (PetAnimalConfigs)GameHelper.getDataCurrent(PetManger.instance);
                        m_name.text = cfgP.Iitem.name;
                        m_cdIcon.gameObject.SetActive(!cfgP.isGet());
                        m_icon.gameObject.SetActive(cfgP.isGet());
                        GameHelper.SetSpriteCustom(m_icon, cfgP.petIcon);
                    }
                    else
                    {
                        m_name.text = m_noName;
                        m_cdIcon.gameObject.SetActive(true);
                        m_icon.gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }
}
