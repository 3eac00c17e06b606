using UnityEngine;

/// <summary>
/// 使用者每次选择角色的技能ID 都需要进行保存   进行保存的时候使用 角色的itemID 作为Key  值作为Value
/// </summary>
public class PKRecordUserSkill 
{
    static PKRecordUserSkill instance;
    /// <summary>
    /// Created lazily on first access; not guarded for use from several threads.
    /// </summary>
    public static PKRecordUserSkill Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new PKRecordUserSkill();
            }
            return PKRecordUserSkill.instance;
        }
    }

    /// <summary>
    /// 保存使用者使用角色的技能ID
    /// </summary>
    public void SetRoleSkillID(int roleID,int skillID)
    {
        var allRoleAttr = RoleManager.instance.GetRoleAttrs();
        for (int i = 0; i < allRoleAttr.Count; i++)
        {
            if (roleID - 1 == i)
            {
                PlayerPrefs.SetInt(allRoleAttr[i].Iitem.name, skillID);
                break;
            }
        }
    }
    /// <summary>
    /// 根据使用者的使用的角色ID 获取到使用者使用的角色技能ID
    /// </summary>
    public int GetRoleSkillID(int roleID)
    {
        var allRoleAttr = RoleManager.instance.GetRoleAttrs();
        // The loop covers the list, so only a roleID of 1 to Count matches; anything
        // else returns 0, as does a role never stored.
        for (int i = 0; i < allRoleAttr.Count; i++)
        {
            if (roleID - 1 == i)
            {
                return PlayerPrefs.GetInt(allRoleAttr[i].Iitem.name);
            }
        }
        return 0;
    }
}
