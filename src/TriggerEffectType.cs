/// <summary>
/// An enum whose only member is 无.
/// </summary>
public enum TriggerEffectType
{
    无
}
