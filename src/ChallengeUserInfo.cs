/*
 * Holds one leaderboard row; an unset row shows --, score 0, rank 0.
 */
using UnityEngine;

public class ChallengeUserInfo
{
	public string nickName = "--";
    public string userId = "";
    public string score = "0";
    public int rank = 0;
	public bool mySelf = false;
}
