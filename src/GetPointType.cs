//前往获取,直接购买
//activity 界面使用
public enum GetPointType
{
    /// <summary>
    /// Chooses the action button used on the activity screen.
    /// </summary>
    前往获取 = 0,
    直接购买 = 1
}
