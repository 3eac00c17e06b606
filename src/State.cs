/// <summary>Side of the player the fairy flies on.</summary>
public enum State
{
    left,
    right
}
