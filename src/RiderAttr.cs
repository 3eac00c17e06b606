/// <summary>A rider (mount) row of Resources/RiderAttrs: its item and its small logo sprite.</summary>
[System.Serializable]
public class RiderAttr
{
    public int itemID;
    public string smallLogo = "";
}
