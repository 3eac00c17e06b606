/**
 * 关卡准备界面里道具类型
 */
public enum PickPropType
{
    /// <summary>
    /// Values run zero to four consecutively, Magnet being the default.
    /// </summary>
    Magnet = 0,
    Flyer = 1,
    Shield = 2,
    PetItem = 3,
    SkillItem = 4,
}
