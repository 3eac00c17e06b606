// Stand-in for the NGUI plug-in: widgets (UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas, UIPanel).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }
    public Color color { get; set; } = Color.white;
    public override float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public int depth { get; set; }
    public AspectRatioSource keepAspectRatio { get; set; }
    public virtual Texture mainTexture { get; set; }
    public virtual void MakePixelPerfect()
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
        var s = transform.localScale;
        transform.localScale = new Vector3(Mathf.Sign(s.x), Mathf.Sign(s.y), 1f);
    }
}

public class UILabel : UIWidget, IShownText, ITypeable
{
    public string text { get; set; } = "";
    string ITypeable.TypedText { get => text; set => text = value; }
    void ITypeable.EndTyping() { }
    public int fontSize { get; set; } = 16;
    public string ShownText => text;
}

public class UIBasicSprite : UIWidget
{
    float fill = 1f;
    public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    public bool invert { get; set; }
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas { get; set; }
    public string spriteName { get; set; } = "";
}

public class UITexture : UIBasicSprite
{
    // The prefab holds the texture; a blank one stands in for it until the game sets another.
    Texture mTex;
    /// <summary>
    /// Reading this with nothing set makes and keeps a blank texture. Setting it to null brings a
    /// new blank one on the next read, so it never gives null. NGUI's UITexture gives null when it
    /// has neither a texture nor a material.
    /// </summary>
    public override Texture mainTexture { get => mTex ??= new Texture2D(4, 4); set => mTex = value; }
}

public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : UIRect
{
    public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
    float alphaField = 1f;
    public override float alpha { get => alphaField; set => alphaField = Mathf.Clamp01(value); }
    public int depth { get; set; }
    public Clipping clipping { get; set; }
    public Vector2 clipOffset { get; set; }
    public Vector4 baseClipRegion { get; set; }
    public Vector4 finalClipRegion => clipping == Clipping.None
        ? new Vector4(0, 0, Screen.width, Screen.height)
        : new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w);
}
