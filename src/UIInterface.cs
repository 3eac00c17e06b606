using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the NGUI-era panels ask of the run (LTUIInterface.mInf): its state, props, skills and the
/// menu stage's greeting.
/// </summary>
public interface UIInterface
{
    void playHumanHello(GameObject player);

    bool IsGameRunState();

    bool isTutorial();

    bool UseProp(PropType type, ref float cdTime);

    void UseProp(UIPropInfo prop);

    bool UseSkill(SkillConfig skill, int index);

    bool roleReleaseSpecialAttack();

    bool roleReleasePKFinishAttack();

    bool roleReleasePKRoll();

    void initCacheSkill(List<int> skillIds);

    int getSkillItemId(int skillId);

    int GetNextBossId();
}
