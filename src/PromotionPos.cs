/// <summary>Where a cross-promotion button stands (its position number in the SDK's promotion log).</summary>
public enum PromotionPos
{
    MainUI = 0,
    RoleUI = 1,
    ResultUI = 2,
    PKMainUI = 3,
}
