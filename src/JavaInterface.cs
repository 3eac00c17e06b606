/// <summary>
/// Receives the billing SDK's answers (the Android side's callbacks) and hands them to PaymentManager:
/// handleResult("1") is a paid charge, anything else is not.
/// </summary>
public class JavaInterface
{
    public static readonly JavaInterface self = new JavaInterface();

    public void handleResult(string result)
    {
        HowinLog.Log("billing result: " + result);
        if (PaymentManager.instance != null)
        {
            PaymentManager.instance.OnPaymentResult(result == "1");
        }
    }
}
