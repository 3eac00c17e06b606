/// <summary>The kinds of ad a page may offer.</summary>
public enum RandomType
{
    ONLINE_GIFT = 1,
}
