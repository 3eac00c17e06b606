/// <summary>Shape of an old road piece under a coin row.</summary>
public enum TurnMode
{
    Straight,
    Left,
    Right,
    LeftHalf,
    RightHalf,
    Jump,
    Down
}
