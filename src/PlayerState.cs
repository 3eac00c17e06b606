/// <summary>
/// Player states: normal is 0 and jump is 1.
/// </summary>
public enum PlayerState
{
    normal,
    jump
}
