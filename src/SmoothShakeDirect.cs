/// <summary>
/// Six directions a shake can take, counted from 0.
/// </summary>
public enum SmoothShakeDirect
{
    Left,
    Right,
    Up,
    Down,
    Front,
    Back
}
