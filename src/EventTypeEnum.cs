/// <summary>Names of the game events; a member's ToString() is the tag its event is dispatched under.</summary>
public enum EventTypeEnum
{
    KillELBossEvent,
}
