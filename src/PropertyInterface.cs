/*
 * Fills an item detail panel from one payable item. It sets the name, description, grade sprite
 * and a current/max level label, and shows or hides the lock, unlock and max-level markers from
 * ownership and level. It then writes property text, one per index, for the current level and for
 * a target level. For pet, wing and skin items it also writes three fixed max values. The
 * otherShow flag changes which marker rules apply and, for pets, replaces the next level with an
 * evolution cap.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PropertyInterface : MonoBehaviour
{
    public Text m_itemtName;
    public Text m_level;
    public Text m_desc;
    public Image m_grade;
    public GameObject m_unLockObj;
    public GameObject m_lockObj;
    public GameObject m_maxObj;
    public List<Text> m_ItemCurInfor;     //  当前的属性信息
    public List<Text> m_ItemNextInfor;    //  下一等级的属性信息
    public List<Text> m_ItemMaxInfor;     //  满级属性信息

    public void InitProPerMsg(IPayData payData, bool otherShow = false)
    {
        // The result of the as-cast is used without a null check, so payData must also implement
        // ICommonPay.
        ICommonPay info = payData as ICommonPay;
        m_itemtName.text = payData.Iitem.name;
        if (!otherShow)
        {
            // With otherShow false, the lock marker appears only for owned items below max level,
            // and the level label only for owned items. With otherShow true, the lock marker
            // follows ownership alone and the level label keeps whatever visibility it already
            // had.
            m_lockObj.SetActive(payData.isGet() && !GameHelper.isMaxLevel(payData));
            m_level.gameObject.SetActive(payData.isGet());
        }
        else
        {
            m_lockObj.SetActive(payData.isGet());
        }
        m_unLockObj.SetActive(!payData.isGet());
        m_maxObj.SetActive(GameHelper.isMaxLevel(payData));
        m_desc.text = info.Desc();
        // Unowned items show 0 instead of their stored level. For example, an owned level-3 item
        // with cap 10 shows "3/10", and an unowned one shows "0/10".
        m_level.text = (payData.isGet() ? GameHelper.getLevel(payData) : 0) + "/" + payData.getMaxLevel();
        int index = 0;
        GameHelper.SetSpriteCustom(m_grade, info.getGradeSpriteName());
        // Each Text gets the property at its list position, so the list order must match the
        // property indexes that getPropertyInfor expects.
        foreach (Text t in m_ItemCurInfor)
        {
            t.text = info.getPropertyInfor(GameHelper.getLevel(payData), index);
            index++;
        }
        int level = GameHelper.getLevel(payData) + 1;
        if (otherShow && payData.Iitem.tag == "pet")
        {
            PetAnimalConfigs petConfigs = payData as PetAnimalConfigs;         //  各个宠物类型
            // Step 1 targets the evolution cap, step 2 the super-evolution cap, and step 3 or any
            // other value the overall max level.
            switch (petConfigs.getPetEvolutionStep())
            {
                case 1:
                    level = petConfigs.getEvolutionMaxLevel();
                    break;
                case 2:
                    level = petConfigs.getSuperEvolutionMaxLevel();
                    break;
                case 3:
                    level = petConfigs.getMaxLevel();
                    break;
                default:
                    level = petConfigs.getMaxLevel();
                    break;

            }
        }
        index = 0;
        foreach (Text t in m_ItemNextInfor)
        {
            t.text = info.getPropertyInfor(level, index);
            index++;
        }
        // Any non-empty list is written at indexes 0 to 2, so it needs at least three entries.
        // Tags other than pet, wing and skin leave it untouched.
        if (m_ItemMaxInfor.Count != 0)
        {
            if (payData.Iitem.tag == "pet")
            {
                PetAnimalConfigs petConfig = payData as PetAnimalConfigs;
                m_ItemMaxInfor[0].text = petConfig.attackMax.ToString();
                m_ItemMaxInfor[1].text = petConfig.AttackSpeedMax().ToString();
                m_ItemMaxInfor[2].text = petConfig.skillPowerMax.ToString();
            }
            else if (payData.Iitem.tag == "wing")
            {
                WingConfig wingConfig = payData as WingConfig;
                m_ItemMaxInfor[0].text = wingConfig.bloodMax.ToString();
                m_ItemMaxInfor[1].text = wingConfig.attackMax.ToString();
                m_ItemMaxInfor[2].text = wingConfig.defenseMax.ToString();
            }
            else if (payData.Iitem.tag == "skin")
            {
                GoldenSkinConfig skinConfig = payData as GoldenSkinConfig;
                m_ItemMaxInfor[0].text = skinConfig.bloodMax.ToString();
                m_ItemMaxInfor[1].text = skinConfig.attackMax.ToString();
                m_ItemMaxInfor[2].text = skinConfig.defenseMax.ToString();
            }
        }
    }
}
