using UnityEngine;

/// <summary>The run's offer of the current role's push pet (the pet the role recommends).</summary>
public class GameRunPush : MonoBehaviour
{
    PetAnimalConfigs m_pushPet;

    public void init()
    {
        RoleAttr role = RoleManager.instance.getRoleAttr(RoleManager.instance.curRoleID);
        m_pushPet = role != null ? PetManger.instance.getPetAttrsByItemID(role.getPushPetID()) : null;
        gameObject.SetActive(false);
    }

    public PetAnimalConfigs getPushPet()
    {
        if (m_pushPet == null) init();
        return m_pushPet;
    }
}
