/// <summary>
/// One row of the map table (Resources/Map/*.json): the road to chain next. A Special row is a
/// control entry that MapManager.AddNextMapConfig resolves (skips, tutorials, role branches).
/// loop is the number of times the scene's list had wrapped when the row was drawn.
/// </summary>
[System.Serializable]
public class MapConfig
{
    public int sceneID;
    public int mapID;
    public int obstacleID;
    public int decorationID;
    public int pathID;
    public float speed;
    public MapType type;
    public string info = "";
    public int loop;

    public MapConfig Clone()
    {
        return (MapConfig)MemberwiseClone();
    }
}
