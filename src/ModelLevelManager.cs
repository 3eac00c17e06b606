using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level mode: its levels (table "ModelLevelConfig"), the level being played, the levels passed (the
/// count of the item ItemID.LEVEL, which opens the next level), the bought difficulty reductions and the
/// role-property tutorial step. Saved.
/// </summary>
public class ModelLevelManager
{
    private static ModelLevelManager _instance;
    public static ModelLevelManager instance
    {
        get
        {
            if (_instance == null) _instance = new ModelLevelManager();
            return _instance;
        }
    }

    List<ModelLevelMessage> levels = new List<ModelLevelMessage>();

    ModelLevelManager()
    {
        FileUtil.loadConfig("ModelLevelConfig", ref levels);
    }

    public int CurLevelID
    {
        get { return PlayerUtils.GetInt("ModelLevelCurID", 1); }
        set { PlayerUtils.Save("ModelLevelCurID", value); }
    }

    public int RolePropertyTouchCount
    {
        get { return PlayerUtils.GetInt("RolePropertyTouchCount", 1); }
        set { PlayerUtils.Save("RolePropertyTouchCount", value); }
    }

    /// <summary>The latest level opened: the one after the levels passed (the first level until one is passed).</summary>
    public int lastLevelIndex()
    {
        return ItemManager.instance.GetItem(ItemID.LEVEL).Count + 1;
    }

    public List<ModelLevelMessage> getModelLevelMessages()
    {
        return levels;
    }

    /// <summary>
    /// The end of a run of the current level: it is passed when the run's distance (a target in 米) or coins
    /// reach the level's target; passing the latest level opens the next. True when passed.
    /// </summary>
    public bool OnLevelEnd(int distance, int coins)
    {
        ModelLevelMessage level = getModelLevelMessage();
        if (level == null || (level.Unit == "米" ? distance : coins) < level.target) return false;
        if (level.levelID == lastLevelIndex()) ItemManager.instance.AddItem((int)ItemID.LEVEL, 1);
        return true;
    }

    public ModelLevelMessage getModelLevelMessage()
    {
        return getModelLevelMessage(CurLevelID);
    }

    public ModelLevelMessage getModelLevelMessage(int levelId)
    {
        return levels.Find(l => l.levelID == levelId);
    }

    public ModelLevelShowMessage getLevelShowMessage()
    {
        return new ModelLevelShowMessage { id = CurLevelID };
    }

    /// <summary>The effect played on a role-property upgrade.</summary>
    public GameObject GetRolePropertyEffect()
    {
        return Resources.Load<GameObject>("Effect/RolePropertyUpgradeEffect");
    }

    /// <summary>Whether the difficulty reduction of the level (-1: the current one) was bought.</summary>
    public bool IsCurLevelDegreeBuyed(int levelId)
    {
        if (levelId < 0) levelId = CurLevelID;
        return PlayerUtils.GetInt("ModelLevelDegreeBuyed_" + levelId, 0) == 1;
    }

    /// <summary>A VIP bought on the result screen: the current level's VIP reward may be taken again.</summary>
    public void UpdateVIPFromResultPanle()
    {
        PlayerUtils.Save("ModelLevelVIPRewardGot_" + CurLevelID, 0);
    }
}
