/// <summary>How a cross-promotion button shows its game: as an icon or a banner.</summary>
public enum PromotionType
{
    ICON,
    BANNER,
}
