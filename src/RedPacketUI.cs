/// <summary>The red-packet page that role select's red-packet button opens: the red-packet game UIRedPaperPanel.</summary>
public static class RedPacketUI
{
    public static void Show()
    {
        UIRedPaperPanel.Show();
    }
}
