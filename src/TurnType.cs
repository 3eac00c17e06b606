/// <summary>
/// Which way a turn may go: none, both, left or right.
/// </summary>
public enum TurnType
{
    none,
    both,
    left,
    right
}
