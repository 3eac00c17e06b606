/// <summary>
/// A static lookup of a sprite name by quality; it returns null.
/// </summary>
public class UISpriteTools
{
    public static string GetQualitySprite(int quality)
    { 
        return null;
    }
}
