using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI sprites by name from Resources/Sprites: LoadAllAync loads them at the start, SetSprite puts one
/// on an Image (a blank placeholder named after it when there is no such file).
/// </summary>
public static class ImageUtil
{
    public const string SpriteFolder = "Sprites";
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    public static IEnumerator LoadAllAync()
    {
        foreach (Sprite sprite in Resources.LoadAll<Sprite>(SpriteFolder))
        {
            sprites[sprite.name] = sprite;
        }
        yield return null;
    }

    public static void SetSprite(Image image, string spriteName)
    {
        if (image == null || string.IsNullOrEmpty(spriteName)) return;
        Sprite sprite;
        if (!sprites.TryGetValue(spriteName, out sprite) || sprite == null)
        {
            sprite = Resources.Load<Sprite>(SpriteFolder + "/" + spriteName);
            sprites[spriteName] = sprite;
        }
        image.sprite = sprite;
    }
}
