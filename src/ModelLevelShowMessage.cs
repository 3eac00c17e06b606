/// <summary>What the level map shows of a level; id is the level's id.</summary>
public class ModelLevelShowMessage
{
    public int id;
}
