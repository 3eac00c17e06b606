/*
 * Draws a debug box in the top-left corner, showing either map names from the MapManager singleton
 * or the run distance from DynamicData, as chosen by type.
 */
using UnityEngine;


/// <summary>
/// 在界面中显示地图信息
/// </summary>
public class DebugMapInfo : MonoBehaviour
{
    /// <summary>
    /// Selects which text OnGUI builds; the member names are also what the Inspector shows.
    /// </summary>
    public enum DebugType
    {
        地图信息,
        奔跑距离
    }

    public DebugType type;

    /// <summary>
    /// OnGUI can run several times a frame, so the text is rebuilt on every call. Nothing is drawn
    /// while MapManager.Instance is null.
    /// </summary>
    void OnGUI()
    {
        MapManager mapMgr = MapManager.Instance;
        string str = string.Empty;
        int lineCount = 0;

        if (mapMgr != null)
        {
            if (type == DebugType.地图信息)
            {
                // With no current map no line is added, so the empty-string check below skips
                // drawing.
                if (mapMgr.curMap != null)
                {
                    if (mapMgr.preMap != null)
                    {
                        lineCount += 1;
                        str += "上张地图名称: " + mapMgr.preMap.name + "\n";
                    }
                    lineCount += 1;
                    str += "当前地图名称: " + mapMgr.curMap.name + "\n";

                    if (mapMgr.nextMap != null)
                    {
                        lineCount += 1;
                        str += "下张地图名称: " + mapMgr.nextMap.name + "\n";
                    }
                    // Repeats the nextMap test, so GetNextRoadName is called only when a next map
                    // exists.
                    if (mapMgr.nextMap != null)
                    {
                        lineCount += 1;
                        str += "NextRoadName: " + mapMgr.GetNextRoadName();
                    }
                }
            }
            else if (type == DebugType.奔跑距离)
            {
                lineCount += 1;
                str = "当前距离: " + DynamicData.RunDistance + "米";
            }

            if (!str.Equals(string.Empty))
            {
                // Height is 20 pixels per counted line, e.g. three lines give a 300 by 60 box at
                // (10, 10).
                GUI.Box(new Rect(10, 10, 300, 20 * lineCount), str);
            }
        }
    }
}
