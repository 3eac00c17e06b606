/// <summary>
/// Parameterless delegate whose invocation hands an IPayData instance back to the caller.
/// </summary>
public delegate IPayData Callback_IPayData_V();
