/// <summary>Item ids of the endless mode's gift packs and home-rebuild material.</summary>
public enum ID
{
    PAY2RMB = 1021,
    PAY10RMB = 1022,
    PROP万能材料 = 1200,
}
