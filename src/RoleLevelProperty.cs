/// <summary>A role level: the experience it takes to reach the next one.</summary>
public class RoleLevelProperty
{
    public int level;
    public int experence;
}
