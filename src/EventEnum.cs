/// <summary>
/// Event names; ToString() gives the tag the events are sent under.
/// </summary>
public enum EventEnum
{
    ItemCountChangeEvent,
    ItemUpgradeEvent,
}
