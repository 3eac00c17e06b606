/// <summary>
/// A GameEvent with no fields of its own; its type alone carries the message.
/// </summary>
public class PetLevelUpEvent : GameEvent
{
}
