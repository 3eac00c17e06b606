/// <summary>
/// Delegate that receives a single int index and returns nothing.
/// </summary>
public delegate void CallBack_SkillSelect(int index);
