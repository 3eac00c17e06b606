/// <summary>
/// A plain record of a skill's id, type and description text, with no behaviour.
/// </summary>
public class SkillAttr{
    public int id;
    public int type;
	public string describe;
}
