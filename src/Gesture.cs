/// <summary>
/// Eight base values, None (0) through Helmet (7); every later name aliases one of them, for
/// example Hold equals Press (6).
/// </summary>
public enum Gesture
{
    None,
    Left,
    Right,
    Up,
    Down,
    click,
    Press,
    Helmet,
    none = None,
    left = Left, 左滑 = Left,
    right = Right, 右滑 = Right,
    up = Up, 上滑 = Up,
    down = Down, 下滑 = Down,
    Hold = Press,
}
