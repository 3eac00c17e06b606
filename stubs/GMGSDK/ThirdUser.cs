// Stands in for the publisher's SDK: a Facebook user as its sign-in and rank calls answer.
public class ThirdUser
{
    public string id = "";
    public string name = "";
    public int score;
    public string avatar = "";
}
