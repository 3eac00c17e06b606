/*
 * Looks up a skill's SkillAttr by id, loading the table into a dictionary on the first call; a
 * repeated id keeps the later row.
 */
using System.Collections.Generic;

/// <summary>The pets' skills (SkillAttr: id, type, description), read from their table on first use.</summary>
public partial class SkillManager
{
    private const string Skill_Attr_File_Name = "SkillAttrConfig";
    private Dictionary<int, SkillAttr> m_DicSkillAttr;

    public SkillAttr GetSkillAttr(int skillId)
    {
        if (m_DicSkillAttr == null)
        {
            m_DicSkillAttr = new Dictionary<int, SkillAttr>();
            List<SkillAttr> list = new List<SkillAttr>();
            FileUtil.loadConfig(Skill_Attr_File_Name, ref list, null, false);
            if (list != null) foreach (SkillAttr attr in list) m_DicSkillAttr[attr.id] = attr;
        }
        SkillAttr result;
        if (m_DicSkillAttr.TryGetValue(skillId, out result)) return result;
        // Unknown ids log an error and get a fresh placeholder with an empty description; it is
        // not cached, so each miss logs again.
        DortanorLog.Error("没有技能" + skillId);
        return new SkillAttr { id = skillId, describe = "" };
    }
}
