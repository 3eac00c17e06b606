using UnityEngine;

/// <summary>
/// The winter party event in the run: whether snowmen, water and fertilizer lie on the road, and how
/// many of each this run has picked up. At the run's end they are handed on: the water and fertilizer to the
/// planting tree's items, the snowmen to the party's kept count.
/// </summary>
public class WinterPartyManager : MonoBehaviour
{
    public static WinterPartyManager instance;

    public int m_GetSnowManCountInGame = 0;
    public int m_GetWaterCountInGame = 0;
    public int m_GetFertilizeCountInGame = 0;

    void Awake()
    {
        instance = this;
    }

    /// <summary>The snowmen that all runs have picked up.</summary>
    public int SnowManCount
    {
        get { return PlayerUtils.GetInt("WinterPartySnowMan", 0); }
        set { PlayerUtils.Save("WinterPartySnowMan", value); }
    }

    /// <summary>Hands the run's counts on and starts the next run's from zero.</summary>
    public void OnRunEnd()
    {
        if (m_GetWaterCountInGame > 0) ItemManager.instance.AddItem(ItemID.Water, m_GetWaterCountInGame);
        if (m_GetFertilizeCountInGame > 0) ItemManager.instance.AddItem(ItemID.Fertilizer, m_GetFertilizeCountInGame);
        SnowManCount += m_GetSnowManCountInGame;
        m_GetSnowManCountInGame = m_GetWaterCountInGame = m_GetFertilizeCountInGame = 0;
    }

    private bool IsOpen()
    {
        return DataController.instance != null && DataController.instance.isOpenWinterParty
            && ChallengeManager.instance.m_ChallengeType == ChallengeType.无;
    }

    public bool IsShowSnowMan()
    {
        return IsOpen();
    }

    public bool IsShowWater()
    {
        return IsOpen();
    }

    public bool IsShowFertilize()
    {
        return IsOpen();
    }
}
