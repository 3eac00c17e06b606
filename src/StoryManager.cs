/*
 * A lazily created singleton whose constructor fills scs from the StoryConfig table the first time
 * instance is read; nothing reloads it afterwards.
 */
using System.Collections.Generic;

/// <summary>The story table ("StoryConfig"), loaded once.</summary>
public class StoryManager
{
    private static StoryManager _instance;
    public static StoryManager instance
    {
        get
        {
            if (_instance == null) _instance = new StoryManager();
            return _instance;
        }
    }

    public List<StoryConfig> scs = new List<StoryConfig>();

    StoryManager()
    {
        FileUtil.loadConfig("StoryConfig", ref scs);
    }
}
