/// <summary>The winter party event page that role select's party button opens.</summary>
public class WinterPartyUI : PagePanel
{
    public const string Name = "currentUI/WinterPartyUI";

    protected override string PanelName { get { return Name; } }

    public static void Show()
    {
        Open(Name);
    }
}
