/**
 * 便于复活界面传递原因，进入战甲升级界面的UI
 */
public enum EnterUpgradeUIReason
{
    Normal          = 0,
    Level_Model     = 1,
    /// <summary>
    /// Resurrect has no explicit value, so it takes the value two.
    /// </summary>
    Resurrect           //通过复活界面进入战甲界面
}
