/// <summary>
/// Ten box reward kinds numbered consecutively from 0 to 9.
/// </summary>
public enum BoxRewardType
{

    TICKET = 0,
    PEACH = 1,
    MELON = 2,
    PUZZLE = 3,
    ACTIVITY = 4,
    EGG = 5,
    APPLE = 6,
    SWEAT = 7,
    COMPETITION = 8,
    GETINGPETTIPS = 9,
}
