/// <summary>The all-roles gift pack that role select offers while some role is still locked.</summary>
public class GiftRoleUI : PagePanel
{
    public const string Name = "currentUI/GiftRoleUI";

    protected override string PanelName { get { return Name; } }

    public static void Show()
    {
        Open(Name);
    }
}
