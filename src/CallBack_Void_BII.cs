/// <summary>
/// A callback with a bool result plus an int id and count, the same shape as
/// DoubleGiftBoxUI.OnPayResult.
/// </summary>
public delegate void CallBack_Void_BII(bool result, int id, int count);
