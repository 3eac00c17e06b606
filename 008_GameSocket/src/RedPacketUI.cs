/// <summary>The red-packet reward page that role select's red-packet button opens.</summary>
public class RedPacketUI : PagePanel
{
    public const string Name = "currentUI/RedPacketUI";

    protected override string PanelName { get { return Name; } }

    public static void Show()
    {
        Open(Name);
    }
}
