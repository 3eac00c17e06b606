/// <summary>
/// Hatched is 0, so default(EggState) reads as Hatched.
/// </summary>
public enum EggState
{

    Egg = 1, BrokenEgg = 2, Hatching = 3, Hatched = 0
}
