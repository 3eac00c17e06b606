using UnityEngine;

public static class UISpriteExtension
{
    /// <summary>Sizes the sprite pixel-perfect, then scales it down so its longer side is at most maxSize.</summary>
    public static void SetMaxScale(this UISprite sprite, float maxSize)
    {
        sprite.MakePixelPerfect();
        int longer = Mathf.Max(sprite.width, sprite.height);
        if (longer <= maxSize || longer <= 0) return;
        float k = maxSize / longer;
        sprite.width = Mathf.RoundToInt(sprite.width * k);
        sprite.height = Mathf.RoundToInt(sprite.height * k);
    }
}
