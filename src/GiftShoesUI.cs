/// <summary>The all-shoes gift pack that the shoes screen offers while some shoe is still locked.</summary>
public class GiftShoesUI : PagePanel
{
    public const string Name = "currentUI/GiftShoesUI";

    protected override string PanelName { get { return Name; } }

    public static void Show()
    {
        Open(Name);
    }

    public override void Cancel()
    {
        OnClose();
    }
}
