using System.Collections.Generic;

/// <summary>
/// One row of the ship table (Resources/ShipConfig): a ship is the item itemID (1300 on), shown at
/// index; each level carries a list of bonuses (addition ids), propertyInfos[level - 1].
/// </summary>
public class ShipConfig : LevelPayConfig
{
    public int index;
    public List<List<int>> propertyInfos = new List<List<int>>();

    /// <summary>The addition id of bonus idx at level (0 when the ship has no such bonus).</summary>
    public int getPropertyDataByLevel(int level, int idx)
    {
        if (propertyInfos.Count == 0) return 0;
        List<int> bonuses = propertyInfos[UnityEngine.Mathf.Clamp(level - 1, 0, propertyInfos.Count - 1)];
        return idx >= 0 && idx < bonuses.Count ? bonuses[idx] : 0;
    }
}
