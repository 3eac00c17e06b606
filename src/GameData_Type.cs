/// <summary>
/// The values DataSaveManger keeps: the PK opponent's make-up and the pet's fight values.
/// </summary>
public enum GameData_Type
{
    PK_AIID,
    PK_AIAttack,
    PK_AIBlood,
    PK_AIMaxBlood,
    PK_AIDefend,
    PK_AICritRate,
    PK_AICritMultiple,
    PK_Wing,
    PK_Skin,
    PK_PetID,
    PK_Pet_Skin,
    PK_Pet_Attack,
    pet_Attack,
    pet_AttackSPeed,
    pet_SkillPower,
    pet_Skin,
}
