using UnityEngine;

/// <summary>
/// What a run drops besides coins: treasure boxes (counted per run), and the kept counts of tickets,
/// activity drops, puzzle cards and pet food.
/// </summary>
public static class ItemDropMgr
{
    /// <summary>Boxes one run can drop at most.</summary>
    public const int MaxBoxCount = 3;
    /// <summary>The chance, in percent, that a road carries a box.</summary>
    public const int DropBoxRate = 10;

    public static int[] actList = new int[0];
    public static int curActId = 100;

    private static int m_BoxCount = 0;

    /// <summary>A new run: no box yet.</summary>
    public static void LevelInit()
    {
        m_BoxCount = 0;
    }

    public static void AddBox()
    {
        m_BoxCount++;
    }

    public static int GetBoxCount()
    {
        return m_BoxCount;
    }

    /// <summary>Whether the road being laid carries a box instead of a coin.</summary>
    public static bool IsDropBox()
    {
        return m_BoxCount < MaxBoxCount && Random.Range(0, 100) < DropBoxRate;
    }

    public static int GetTicket(int _minutes)
    {
        return PlayerUtils.GetInt("DropTicket" + _minutes, 0);
    }

    public static int GetActivity(int _actId)
    {
        return PlayerUtils.GetInt("DropActivity" + _actId, 0);
    }

    public static int GetCard(int _row, int _col)
    {
        return PlayerUtils.GetInt("DropCard" + _row + "_" + _col, 0);
    }

    public static int GetFoodHoney()
    {
        return ItemManager.instance.GetItem(10).Count;
    }

    public static int GetFoodApple()
    {
        return ItemManager.instance.GetItem(9).Count;
    }
}
