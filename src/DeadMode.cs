/// <summary>
/// Death causes; the last six names are aliases, so Normal and HitRock both equal 0.
/// </summary>
public enum DeadMode
{

    Hithead = 0, Falloff = 1, Jiazi = 2, Dishu = 3, River = 4, Mud = 5, WorldCup = 6,
    HitStone = 7, Planting = 8,
    Normal = Hithead, HitRock = Hithead, FallOff = Falloff, Fell = River, Electricity = Jiazi
}
