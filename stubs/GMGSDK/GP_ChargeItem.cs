// Stands in for the publisher's SDK: one charge (billing) item of its pay config.
public class GP_ChargeItem
{
    public int chargeIndex;
    public string chargeName = "";
    public string chargeDesc = "";
    public float chargeAmount;
}
