/*
 * Serializable data holders for item prices, a player's level progress and a level config, with no
 * behaviour of their own.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PayConfig
{
	public int payConfigId = 0;
	public int priceInCoin = 0;
	public int priceInDiamond = 0;
	public int priceInMoney = 0;
	public int buyInFragmentId = 0;
	public int priceInFragment = 0;
}

public class PlayerAttribute{
	public int experience = 0;
	public int level = 0;
	public List<int> levelExps = new List<int>();
	public int maxLevel = 0;
}
	
[System.Serializable]
public class PlayerLevelExpsCfg{
	public int maxLevel = 100;
	/// <summary>
	/// Holds underscore-separated numbers as one string, while levelExps holds integers in a list.
	/// </summary>
	public string exps = "60_100_200";
}
