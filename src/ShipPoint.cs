using UnityEngine;

/// <summary>
/// Level bounds for one boat route, each defaulting to zero.
/// </summary>
[System.Serializable]
public class ShipPoint
{
    /// <summary>
    /// 最大等級
    /// </summary>
    public int m_maxLevel = 0;
    /// <summary>
    /// 最小等級
    /// </summary>
    public int m_minLevel = 0;
    /// <summary>
    /// 起点坐标
    /// </summary>
    public Vector3 m_fromPosition;
    /// <summary>
    /// 终点目标坐标
    /// </summary>
    public Vector3 m_toPosition;
}
