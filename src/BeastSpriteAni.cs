using UnityEngine;

/// <summary>A sprite frame animation (the pulsing attack button) that runs while enabled.</summary>
public class BeastSpriteAni : MonoBehaviour
{
    public UISprite Sprite;
    public string[] Frames = new string[0];
    public float FramesPerSecond = 8f;

    float time;

    void Update()
    {
        if (Frames.Length == 0) return;
        time += Time.deltaTime;
        Sprite.spriteName = Frames[(int)(time * FramesPerSecond) % Frames.Length];
    }
}
