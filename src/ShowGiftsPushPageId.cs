/// <summary>
/// Page identifiers zero to eight; the zero member is the default.
/// </summary>
public enum ShowGiftsPushPageId
{
    无 = 0,
    主界面 = 1,
    选人界面 = 2,
    宠物界面 = 3,
    武器界面 = 4,
    关卡选择界面 = 5,
    关卡结算界面 = 6,
    天天打怪兽界面 = 7,
    抢红包界面 = 8
}
