/// <summary>
/// Cross-promotion of the publisher's other games: shown only where the game allows it
/// (DataController.IsPromotion, or Is_ShowPromotion set by the screen); a click hands the game
/// to the SDK, which opens its store page.
/// </summary>
public class PromotionManager
{
    private static PromotionManager _instance;
    public static PromotionManager instance
    {
        get
        {
            if (_instance == null) _instance = new PromotionManager();
            return _instance;
        }
    }

    public bool Is_ShowPromotion;

    public bool CheckIsPromotion()
    {
        return DataController.IsPromotion || Is_ShowPromotion;
    }

    public void OpenUrl(PromotionPos pos, PromotionDataVO data)
    {
        GMGSDK.SendGamePromotionLog((int)pos, data.id);
        if (data.clickEvent != null) data.clickEvent((int)pos);
    }
}
