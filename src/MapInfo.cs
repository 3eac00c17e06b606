using UnityEngine;

[System.Serializable]
public class MapInfo
{
	/// <summary>
	/// 地图名字
	/// </summary>
	public string Name;
	
	/// <summary>
	/// 从第几关开始
	/// </summary>
	public int fromLevel;
		

	/// <summary>
	/// Set through setIndex rather than read from the table.
	/// </summary>
	private int index;
	public int getIndex()
	{
		return index;
	}
	public void setIndex(int index)
	{
		this.index=index;
	}

}
