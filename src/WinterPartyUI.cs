using UnityEngine.UI;

/// <summary>
/// The winter party event page that role select's party button opens: what the runs gathered for it, the snowmen and
/// the planting tree's water and fertilizer.
/// </summary>
public class WinterPartyUI : PagePanel
{
    public const string Name = "currentUI/WinterPartyUI";
    public static WinterPartyUI instance;
    public Text textSnowMan;
    public Text textWater;
    public Text textFertilize;

    protected override string PanelName { get { return Name; } }

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        Open(Name);
        instance.textSnowMan.text = WinterPartyManager.instance.SnowManCount.ToString();
        instance.textWater.text = ItemManager.instance.GetItem(ItemID.Water).Count.ToString();
        instance.textFertilize.text = ItemManager.instance.GetItem(ItemID.Fertilizer).Count.ToString();
    }
}
