/*
 * Loads a texture by name and shows it as the logo sprite.
 */
using UnityEngine;

public class GiftController : MonoBehaviour {

    public SpriteRenderer spLogo;
    public void SetSprite(string name)
    {
        // The path is relative to a Resources folder, under petegg.
        Texture2D texture = Resources.Load("petegg/"+name) as Texture2D;
        // The sprite spans the whole texture with its pivot at the centre.
        var sprite = Sprite.Create(texture,
            new Rect(0, 0, texture.width,texture.height),
            new Vector2(0.5f,0.5f));
        spLogo.sprite = sprite;
    }
}
