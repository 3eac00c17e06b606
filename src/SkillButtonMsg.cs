/*
 * Sets a skill button's icon and its red-point and add markers from whether the skill is owned,
 * and whether its role is owned and levelled enough.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButtonMsg : MonoBehaviour {

    public Image m_icon;
    public Image m_redPoint;
    public Image m_add;
  
    public void InitSkillInfor(RoleAttr role,SkillConfig skill)
    {
        // The normal icon always comes with both markers shown and the high icon with both hidden;
        // e.g. an unowned skill with roleUnLockLevel 3 on an owned level-2 role shows the normal
        // icon.
        if (!skill.isGet())
        {
            if (!role.isGet())
            {
                ImageUtil.SetSprite(this.m_icon,  skill.normalSkillName);
                m_redPoint.enabled = true;
                m_add.enabled = true; 
            }
            else
            {
                if (GameHelper.getLevel(role) >= skill.roleUnLockLevel)
                {
                    ImageUtil.SetSprite(this.m_icon,  skill.highSkillName);
                    m_redPoint.enabled = false;
                    m_add.enabled = false; 
                }
                else
                {
                    ImageUtil.SetSprite(this.m_icon,  skill.normalSkillName);
                    m_redPoint.enabled = true;
                    m_add.enabled = true; 
                }
            }
        }
        else
        {
            ImageUtil.SetSprite(this.m_icon,  skill.highSkillName);
            m_redPoint.enabled = false;
            m_add.enabled = false; 
        }
    }
}
