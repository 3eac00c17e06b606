/// <summary>
/// Pairs an untyped item with a UIMainBottomButtonType.
/// </summary>
public class UIMainBottomButtonData
{
    public object item;
    public UIMainBottomButtonType type;
}
