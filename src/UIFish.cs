/// <summary>The fishing panel the ship screen opens.</summary>
public class UIFish : IptvPanel
{
    public const string Name = "UIFish";

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name);
    }
}
