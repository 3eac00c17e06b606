/**
 * The type of novice tutorial.
 */
public enum  UITutorialType
{
    /// <summary>
    /// 0 means no tutorial.
    /// </summary>
    none = 0,
    Shoot = 1,
    missile = 2,
    bomb = 3,
    upgradeWeapon = 4,
    callUltra = 5,
    slectRole = 6
}
