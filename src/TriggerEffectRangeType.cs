/// <summary>
/// An enum whose only member is 仅自身.
/// </summary>
public enum TriggerEffectRangeType
{
    仅自身
}
