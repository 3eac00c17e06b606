using UnityEngine;

/// <summary>
/// The winter party event in the run: whether snowmen, water and fertilizer lie on the road, and how
/// many of each this run has picked up.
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
