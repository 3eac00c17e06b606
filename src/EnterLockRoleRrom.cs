/**
 * 解锁角色合成进入类型
 */
public enum EnterLockRoleRrom
{
    /** 关卡 */
    level = 1,
    /** 常规 */
    normal = 2,
    /** 动感赛车 */
    gamerun = 3,
    /** 诱惑螃蟹 */
    endless = 4,
    /// <summary>
    /// Added after endless; values start at 1.
    /// </summary>
    towerEndless = 5,
}
