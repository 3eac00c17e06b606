/// <summary>
/// One bundle of the CollocationAttrs table: the bundle's item and the three items it is made of.
/// </summary>
[System.Serializable]
public class CollocationConfig
{
    public int itemID;
    public int itemIDA;
    public int itemIDB;
    public int itemIDC;

    public void init()
    {
    }
}
