// Stands in for the publisher's SDK: one entry of its rank lists.
public class AldeniaUserInfo
{
    public string userId;
    public string nickName;
    public string score;
    public int rank;
    public bool mySelf;
}
