// Stand-in for Unity's UI plug-in (UnityEngine.UI): Graphic, MaskableGraphic, Text, Image, RawImage.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public virtual Material material { get; set; }
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => (transform as RectTransform) ?? gameObject.AddComponent<RectTransform>();
        public Canvas canvas => GetComponentInParent<Canvas>();
        public virtual void SetNativeSize() { }
        public virtual void SetAllDirty() { }
        public Rect GetPixelAdjustedRect() => rectTransform.rect;
        /// <summary>
        /// This sets the alpha in color at once and ignores duration. Unity tweens the
        /// CanvasRenderer's alpha over time and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = color; c.a = alpha; color = c; }
        /// <summary>
        /// This also sets color outright and ignores duration and useAlpha. Unity tweens the
        /// CanvasRenderer's color instead.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => color = targetColor;
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable { get; set; } = true;
    }

    public class Text : MaskableGraphic, IShownText
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
        public bool supportRichText { get; set; } = true;
        public string ShownText => text;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
        float fill = 1f;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => overrideField ?? sprite; set => overrideField = value; }
        Sprite overrideField;
        public Type type { get; set; }
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public bool preserveAspect { get; set; }
        public override Texture mainTexture => overrideSprite?.texture;
        public override void SetNativeSize()
        {
            var s = overrideSprite;
            if (s != null) rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
        public override Texture mainTexture => texture;
        public override void SetNativeSize()
        {
            if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
        }
    }
}
