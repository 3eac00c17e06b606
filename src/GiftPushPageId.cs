/// <summary>
/// Page identifiers zero through five; the zero member is the default value.
/// </summary>
public enum GiftPushPageId
{
    无 = 0,
    主界面 = 1,
    选人界面 = 2,
    选关界面 = 3,
    复活界面 = 4,
    结算界面 = 5,
}
