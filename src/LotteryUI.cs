/// <summary>The lucky wheel that role select's lottery button opens: the wheel paid with tokens, LotteryUI_IOS.</summary>
public static class LotteryUI
{
    public static void Show()
    {
        LotteryUI_IOS.Show();
    }
}
