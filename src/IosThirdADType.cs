/**
 * @brief IOS第三方广告对应的类型
 */
public enum IosThirdADType
{
    /// <summary>
    /// The values are ad slot ids and must stay stable.
    /// </summary>
    home键   = 0,     //当home键按下之后显示广告
    主界面   = 1,         //显示GameUI界面中的广告
    暂停界面 = 2,     //显示PauseGameUI界面中的广告
    选人界面 =3,
    结算界面 = 4,
    装备界面 =5,
    宠物界面 =6,
    武器界面 =7,
    死亡复活 =8,
}
