public class PetLevelUpEvent : GameEvent
{
}
