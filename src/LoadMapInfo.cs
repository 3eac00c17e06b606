/// <summary>How many copies of one road AssetManager pools.</summary>
public class LoadMapInfo
{
    public int num;

    public LoadMapInfo(int num)
    {
        this.num = num;
    }
}
