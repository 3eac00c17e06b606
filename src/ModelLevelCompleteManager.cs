/// <summary>The level mode's progress as the level map marks it: the next level to challenge is the latest one opened.</summary>
public class ModelLevelCompleteManager
{
    static ModelLevelCompleteManager s_instance;
    public static ModelLevelCompleteManager instance { get { return s_instance ?? (s_instance = new ModelLevelCompleteManager()); } }

    public int NextChallengeLevel()
    {
        return ModelLevelManager.instance.lastLevelIndex();
    }
}
