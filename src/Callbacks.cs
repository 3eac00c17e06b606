/// <summary>
/// Delegate types for callbacks: a bool check on IPayData, an int from a string list, a GameObject
/// factory, and two void notifications.
/// </summary>
public delegate bool Callback_B_IPayData(IPayData data);

public delegate int Callback_I_ListString(System.Collections.Generic.List<string> ls);

public delegate UnityEngine.GameObject Callback_GameObject_V();

public delegate void Callback_V_III(int itemID, int oldLevel, int newLevel);

/// <summary>
/// 【bool,返回是否支付成功】【int,支付的landID】【string,唯一标识的支付类别Id】
/// </summary>
public delegate void Callback_V_BIS(bool result, int chargeId, string productIdentifier);
