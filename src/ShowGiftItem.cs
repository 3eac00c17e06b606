/// <summary>One gift push of a page: which gift, the chance in percent, and the times (or click count) it shows.</summary>
public class ShowGiftItem
{
    public int pageId;
    public ShowGiftItemType giftType;
    public int showRate;
    public int showTimes;
}
