using System.Collections.Generic;
using UnityEngine;

/// <summary>The run's skill bar; s_listSkill holds the skills of the current run by slot.</summary>
public class GameRunSkillUI : MonoBehaviour
{
    public static List<SkillConfig> s_listSkill = new List<SkillConfig>();
}
