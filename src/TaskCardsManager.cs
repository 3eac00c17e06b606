/*
 * Holds task card definitions in a dictionary keyed by ID and keeps the player's card index and
 * slot progress in PlayerUtils storage. AddTaskID cycles the index under task_cur_order through
 * the card count. Progress for the three slots uses keys task_cards_data_progress_0 to _2;
 * getCompleteTaskCardsProgressList pairs them with the current card's item IDs, and
 * resetCompleteTaskCardProgressList zeroes them.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class TaskCardsItem
{
    /// <summary>
    /// 唯一编号ID
    /// </summary>
    public int ID = 1;

    /// <summary>
    /// 任务信息
    /// </summary>
    public List<string> m_taskInfoList;

    /// <summary>
    /// 任务
    /// </summary>
    public string taskStrs = "";

    /// <summary>
    /// 奖励
    /// </summary>
    public string rewardStrs = "";
    public List<int> m_taskItemIDList;
    public List<int> m_taskNumberList;

    public List<int> m_rewardItemIDList;
    public List<int> m_rewardNumberList;
}

/// <summary>
/// One slot's item ID together with the player's stored progress count for it.
/// </summary>
public class TaskCardsData
{
    public int itemID;
    public int itemNumber;
}

/// <summary>
/// 任务卡片管理
/// </summary>
public class TaskCardsManager
{
    private const string c_task_cards_attrs = "taskCardAttrs";

    private static TaskCardsManager s_instance = null;

    private Dictionary<int, TaskCardsItem> m_taskCardsManager = new Dictionary<int, TaskCardsItem>();

    public TaskCardsManager() { }

    public static TaskCardsManager intance
    {
        get
        {
            if (s_instance == null) s_instance = new TaskCardsManager();
            return s_instance;
        }
    }

    /// <summary>
    /// 任务完成进度
    /// </summary>
    public int m_curTask
    {
        // Read and written through PlayerUtils on every access; it is 0 when nothing has been
        // saved.
        get { return PlayerUtils.GetInt("task_cur_order", 0); }
        set { PlayerUtils.Save("task_cur_order", value); }
    }

    /// <summary>
    /// 给任务ID累加
    /// </summary>
    public void AddTaskID()
    {
        // Step example with 3 cards: 0→1→2, then back to 0. The value stays below Count.
        if((this.m_curTask + 1) >= this.m_taskCardsManager.Count) {
            this.m_curTask = 0;
        }
        else {
            this.m_curTask += 1;
        }
    }

    public TaskCardsItem getTaskCards(int id)
    {
        return this.m_taskCardsManager[id];
    }

    public List<TaskCardsData> getCompleteTaskCardsProgressList() {
        List<TaskCardsData> _cardList = new List<TaskCardsData>();

        // The stored index is used directly as a dictionary key, so with m_curTask 2 this reads
        // the card whose ID is 2; that card needs at least three entries in m_taskItemIDList.
        TaskCardsItem item = this.m_taskCardsManager[this.m_curTask];

        for (int i = 0; i < 3; i++) {
            TaskCardsData _itemData = new TaskCardsData();
            _itemData.itemID = item.m_taskItemIDList[i];
            _itemData.itemNumber = PlayerUtils.GetInt("task_cards_data_progress_" + i, 0);

            _cardList.Add(_itemData);
        }

        return _cardList;
    }

    /// <summary>
    /// Writes 0 to each of the three progress keys and leaves the current card index unchanged.
    /// </summary>
    public void resetCompleteTaskCardProgressList() { 
        for(int i = 0; i < 3; i++) {
            PlayerUtils.Save("task_cards_data_progress_" + i, 0);
        }
    }
}
