/// <summary>One PK rank box (PKBoxConfig row).</summary>
public class PKBox
{
    public int BoxID;
    public string BoxOpenIconName;
    public string BoxCloseIconName;
}
