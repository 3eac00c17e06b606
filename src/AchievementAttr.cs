/*
 * Two plain data holders with no behaviour. AchievementAttr describes one achievement and is
 * serializable. AchievementData keeps counters, mostly as per-run and all-time pairs, and each
 * counter starts at zero.
 */
using System;
[System.Serializable]
public class AchievementAttr{
	public int id;
	public int type;
	public int requireCount;
	public int achievementScore;
	public int isTotal;
	public string describe;
	/// <summary>
	/// Starts false for every new instance; nothing in this class changes it.
	/// </summary>
	public bool isComplete = false; 
}

public class AchievementData{
	public int curDistance = 0;//单次里程
	public int totalDistance = 0;
	public int petEggTotalDistance =0 ;
	public int curScore = 0;
	public int totalScore = 0;
	public int curCollectCoin=0;
	public int totalCollectCoin = 0;
	public int curUseItemCount = 0;
	public int totalUseItemCount = 0;
	public int curKickCount =0;
	public int totalKickCount = 0;
	public int curKillBossCount = 0;
	public int totalKillBossCount = 0;
	public int curPlayGameCount = 0;
	public int totalPlayGameCount = 0;
	public int curOwnRoleCount = 0;
	public int totalOwnRoleCount = 0;
	public int achievementScore = 0;
	public int totalSinglePkCount = 0;
}
