using System.Collections.Generic;

/// <summary>The level tasks of the task gift (table "UITaskConfig") and the task level the player is on (saved).</summary>
public class UITaskManager
{
    private static UITaskManager _instance;
    public static UITaskManager instance
    {
        get
        {
            if (_instance == null) _instance = new UITaskManager();
            return _instance;
        }
    }

    List<UITaskMessage> tasks = new List<UITaskMessage>();

    UITaskManager()
    {
        FileUtil.loadConfig("UITaskConfig", ref tasks);
    }

    public int CurLevelId
    {
        get { return PlayerUtils.GetInt("UITaskCurLevelId", 1); }
        set { PlayerUtils.Save("UITaskCurLevelId", value); }
    }

    /// <summary>The task with its packages as full items (names, pictures and tags from the item table).</summary>
    public UITaskMessage GetTaskMessageById(int taskId)
    {
        UITaskMessage task = tasks.Find(t => t.id == taskId);
        if (task == null) return null;
        for (int i = 0; i < task.packages.Count; i++)
        {
            task.packages[i] = ItemManager.instance.CloneItem(task.packages[i].itemId, task.packages[i].Count);
        }
        task.isComplete = taskId < CurLevelId;
        return task;
    }
}
