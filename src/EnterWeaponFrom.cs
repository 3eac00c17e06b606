/**
 * @brief 从哪里进入武器界面
 * 
 * @deatil 武器界面增加进入场景的属性
 */
public enum EnterWeaponFrom
{
    /// <summary>
    /// Records where the weapon screen was entered from.
    /// </summary>
    Game = 0,
    Normal = 1
}
