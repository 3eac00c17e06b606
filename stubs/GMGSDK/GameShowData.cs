// Stands in for the publisher's SDK: one cross-promotion entry of GMGSDK.GetGamePromotionData.
public class GameShowData
{
    public int id;
    public string title;
    public string description;
    public string downloadUrl;
    public string icon;
    public string img;
    public string banner;
    public System.Action<int> clickEvt;
}
