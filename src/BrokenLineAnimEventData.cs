/// <summary>
/// Serializable settings: an int type, an animation name, two speeds and two flags.
/// </summary>
[System.Serializable]
public class BrokenLineAnimEventData
{
    public int type;
    public string animName;
    public float animSpeed, moveSpeed;
    public bool loop, isExpend;
}
