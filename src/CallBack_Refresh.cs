/// <summary>
/// Delegate that takes two bool flags, isPlayAnimation and isModel, and returns nothing.
/// </summary>
public delegate void CallBack_Refresh(bool isPlayAnimation, bool isModel);
