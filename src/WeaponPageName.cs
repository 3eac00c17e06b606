// 附魔页面跳转
public enum WeaponPageName
{
    /// <summary>
    /// Zero and one, so the first member is the default.
    /// </summary>
    武器界面 = 0,
    附魔界面 =1
}
