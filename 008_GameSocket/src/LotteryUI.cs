/// <summary>The lucky wheel that role select's lottery button opens.</summary>
public class LotteryUI : PagePanel
{
    public const string Name = "currentUI/LotteryUI";

    protected override string PanelName { get { return Name; } }

    public static void Show()
    {
        Open(Name);
    }
}
