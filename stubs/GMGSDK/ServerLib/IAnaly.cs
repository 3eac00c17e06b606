// Stands in for the publisher's SDK: ServerLib's analytics base, which the channel adapter (Analy_GP) fills in.
using System.Collections.Generic;

public abstract class IAnaly
{
    public abstract void Init();
    public abstract void SendLog(string category, string action, string label);
    public abstract void SendStreamEvent(string eventName, string param, bool newUserEvent);
    public abstract void SendViewCharges(string pageName, List<int> ids);
    public abstract void SendCallCharge(string pageName, int chargeId);
    public abstract void SendChargeSuccess(string pageName, int chargeId);
}
