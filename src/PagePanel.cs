/// <summary>A page that opens over the other panels and closes with its close button.</summary>
public abstract class PagePanel : IptvPanel
{
    protected abstract string PanelName { get; }

    protected static void Open(string name)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, name, UIManager.instance.GetTopPanelZ() + 500);
    }

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, PanelName, false);
    }
}
