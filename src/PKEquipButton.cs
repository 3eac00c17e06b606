/*
 * Fills one equipment slot button on a PK screen with what a role has, and m_payPosCustom picks
 * the slot. Init looks the data up through the role, wing, pet, skill and equipment managers. When
 * the item is owned, it shows the item's sprite and makes the button's own Image transparent. When
 * it is not owned, the button background stays visible, and the wing and pet slots turn their red
 * point on. The component keeps no state beyond its serialized references.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PKEquipButton : MonoBehaviour {
    public GameObject petRedPoint;
    public GameObject wingRedPoint;
    public Image skillImage;
    public Image petImage;
    public Image wingImage;
    public Image weaponImage;
    public GameObject petButton;
    public GameObject wingButton;
    public GameObject weaponButton;
    public GameObject skillButton;
    public Image nonIcon;
    public GameObject modelParent;
    /// <summary>
    /// Picks which branch in Init runs. A value matching no case leaves the button untouched.
    /// </summary>
    public PayPosCustom m_payPosCustom;
    public List<GameObject> wingParent;
    public void Init(int showIndex)
    {
        // An index of zero or below does nothing, even for the pet slot, whose branch never reads
        // the index.
        if (showIndex <= 0) return;
        switch (m_payPosCustom)
        {
            case PayPosCustom.PAY_WEAPON:
                RoleAttr roleAttr2 = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
                EquipmentConfig equipmentConfig2 = EquipmentManage.instance.getEquipmentByItemID(roleAttr2.getCurWeaponItemID());
                if (equipmentConfig2.isGet())
                {
                    GameHelper.SetSpriteCustom(this.weaponImage, equipmentConfig2.smallLogo);
                    this.weaponImage.gameObject.SetActive(true);
                }
                // Alpha is 0 when the weapon is owned, so only the weapon sprite shows, and 255
                // otherwise. The weapon image is not deactivated here when the weapon is not
                // owned.
                this.weaponButton.GetComponent<Image>().color = new Color(255, 255, 255, (float)((!equipmentConfig2.isGet()) ? 255 : 0));
                break;
            case PayPosCustom.PAY_WING:
                RoleAttr roleAttr5 = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
                // The wing is found by the role's own showIndex field, not by the index passed to
                // Init.
                WingConfig wingAttrsByItemIDByIndex = WingManger.instance.getWingAttrsByItemIDByIndex(roleAttr5.showIndex);
                if (wingAttrsByItemIDByIndex.isGet())
                {
                    this.wingRedPoint.SetActive(false);
                    this.wingButton.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                    GameHelper.SetSpriteCustom(this.wingImage, wingAttrsByItemIDByIndex.WingIcon);
                    this.wingImage.gameObject.SetActive(true);
                }
                else
                {
                    this.wingRedPoint.SetActive(true);
                    this.wingButton.GetComponent<Image>().color = new Color(255, 255, 255, 255);
                    this.wingImage.gameObject.SetActive(false);
                }
                break;
            case PayPosCustom.PAY_PET:
                // The pet shown is the pet manager's current one. When that is empty, the slot is
                // left as it was.
                if (!GameHelper.isEmptyCurrent(PetManger.instance))
                {
                    PetAnimalConfigs currentManager = (PetAnimalConfigs)GameHelper.getDataCurrent(PetManger.instance);
                    if (currentManager.isGet())
                    {
                        this.petRedPoint.SetActive(false);
                        this.petButton.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                        GameHelper.SetSpriteCustom(this.petImage, currentManager.petIcon);
                        this.petImage.gameObject.SetActive(true);
                        // Resizes the now transparent button Image to its sprite's native size.
                        this.petButton.GetComponent<Image>().SetNativeSize();
                    }
                    else
                    {
                        this.petRedPoint.SetActive(true);
                    }
                }
                break;
            case PayPosCustom.PAY_SKILL:
                RoleAttr roleAttr6 = RoleManager.instance.getRoleAttrsByItemIDByIndex(showIndex);
                for (int j = 0; j < roleAttr6.skillInfoIds.Count; j++)
                {
                    // Only the skill at the position recorded for this role is shown. If that
                    // position lies beyond the list, no skill icon changes.
                    if (j == PKRecordUserSkill.Instance.GetRoleSkillID (showIndex))
                    {
                        SkillConfig skillAttrsBySkillID = SkillManager.instance.getSkillAttrsBySkillID(roleAttr6.skillInfoIds[j]);
                        if (!skillAttrsBySkillID.isGet())
                        {
                            // An unowned recorded skill falls back to the role's first skill. For
                            // example, if recorded position 2 is not owned, the icon of
                            // skillInfoIds[0] is shown.
                            skillAttrsBySkillID = SkillManager.instance.getSkillAttrsBySkillID(roleAttr6.skillInfoIds[0]);
                        }
                        this.skillImage.gameObject.SetActive(true);
                        GameHelper.SetSpriteCustom(this.skillImage, skillAttrsBySkillID.highSkillName);
                        this.skillButton.GetComponent<Image>().color = new Color(255, 255, 255, 0);
                    }
                }
                break;
        }
    }
}
