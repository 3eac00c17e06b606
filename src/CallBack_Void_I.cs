/// <summary>
/// Delegate that takes one int argument and returns nothing.
/// </summary>
public delegate void CallBack_Void_I(int i);
