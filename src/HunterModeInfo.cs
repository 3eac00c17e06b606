/*
 * Adds each travelled delta to a running total and reports whether it has reached distance.
 */
using UnityEngine;

public class HunterModeInfo
{
	public HunterMode mode;
	public float distance;
	public int curPath;
	public int shiftDirect;
	private float curDistance;
	
	public bool CheckDistance(float deltaDis)
	{
		curDistance += deltaDis;
		return curDistance >= distance;
	}
}
