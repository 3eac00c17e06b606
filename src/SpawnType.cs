/// <summary>Pool category of SpawnManager.</summary>
public enum SpawnType
{
    收集物,
    障碍物,
    道具
}
