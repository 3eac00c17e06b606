public class GameDataChangeEvent : GameEvent
{
}
