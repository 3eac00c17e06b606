/// <summary>The App Store's answer for a bought or restored product.</summary>
public delegate void OnIOSPaySuccess(bool result, int chargeId, string productIdentifier);
