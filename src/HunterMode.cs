/// <summary>A move of the player that the hunter replays.</summary>
public enum HunterMode
{
    None,
    Left,
    Right,
    HitLeft,
    HitRight,
    Jump,
    Slide
}
