/*
 * Draws the teams for a world cup bracket from the inspector list AllWorldCupTeam. It stores them
 * in DataController.PlayerList as one underscore-joined string. Initialize draws only when
 * PlayerList is empty, so an existing bracket is kept. ReSetPlayerTeam always redraws, and relies
 * on its caller having emptied PlayerList first, because storing appends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class WorldCupManager : MonoBehaviour
{

    public static WorldCupManager instance;

    /// <summary>
    /// Needs at least eight entries, and entry 0 is always drawn first.
    /// </summary>
    public List<string> AllWorldCupTeam = new List<string>();//所有队伍

    /// <summary>
    /// Pool of teams not yet drawn; it is refilled before each draw.
    /// </summary>
    private List<string> AllWorldCupTeamUnlock = new List<string>(); //未解锁队伍

    private List<string> PlayInGameTeam = new List<string>();//解锁的队伍

    void Awake()
    {
        instance = this;
    }
  

    public void Initialize()
    {
        if (DataController.instance.PlayerList == "")
        {
            for (int i = 0; i < AllWorldCupTeam.Count; i++)
            {
                AllWorldCupTeamUnlock.Add(AllWorldCupTeam[i]);
            }
            //产生八个不重复的数放入集合
            CheckPlayerTeam();

            //存入dataController中
            PlayerTeamsName();
        }
    }

    //数据清空比赛
    public void ReSetPlayerTeam()
    {
        // Both lists are emptied so that teams from an earlier draw neither stay in the pool twice
        // nor pile up in the drawn list.
        AllWorldCupTeamUnlock.Clear();
        PlayInGameTeam.Clear();
        Debug.LogError("AllWorldCupTeamUnlock  count " + AllWorldCupTeamUnlock.Count);

        for (int i = 0; i < AllWorldCupTeam.Count; i++)
        {
            AllWorldCupTeamUnlock.Add(AllWorldCupTeam[i]);
        }
        //产生八个不重复的数放入集合
        CheckPlayerTeam();

        //存入dataController中
        PlayerTeamsName();
    }

    // 生成本次比赛的球队名字
    private void CheckPlayerTeam()
    {
        // Entry 0 goes in first, then seven random picks. Each picked team is removed from the
        // pool, so no name repeats within one draw.
        PlayInGameTeam.Add(AllWorldCupTeamUnlock[0]);
        AllWorldCupTeamUnlock.Remove(AllWorldCupTeamUnlock[0]);
        for (int i = 1; i < 8; i++)
        {
            int RandomNum = Random.Range(0, AllWorldCupTeamUnlock.Count);
            PlayInGameTeam.Add(AllWorldCupTeamUnlock[RandomNum]);
            AllWorldCupTeamUnlock.Remove(AllWorldCupTeamUnlock[RandomNum]);
        }
    }

    //存储球队到DataController中
    public void PlayerTeamsName()
    {
        // Example: teams A to H give "A_B_C_D_E_F_G_H". The += appends, and reading index 7 needs
        // exactly eight drawn teams.
        for (int i = 0; i < PlayInGameTeam.Count - 1; i++)
        {
            DataController.instance.PlayerList += PlayInGameTeam[i] + "_";
        }
        DataController.instance.PlayerList += PlayInGameTeam[7];
    }
}
