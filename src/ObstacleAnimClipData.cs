/// <summary>
/// One clip's name and playback speed, with its wrap mode held as an int.
/// </summary>
[System.Serializable]
public class ObstacleAnimClipData
{
    public string name;
    public float speed;
    public int wrapMode;
}
