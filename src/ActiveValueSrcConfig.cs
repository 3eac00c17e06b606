/// <summary>One way of earning activity points: done once a day, worth Value points.</summary>
public class ActiveValueSrcConfig
{
    public int SourceID;
    public int Value;
    public string Descrip = "";
}
