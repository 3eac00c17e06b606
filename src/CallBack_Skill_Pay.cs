/// <summary>
/// Parameterless delegate that returns nothing, so any void method with no arguments fits.
/// </summary>
public delegate void CallBack_Skill_Pay();
