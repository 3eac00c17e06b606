/// <summary>Cast to SpawnType: the values line up.</summary>
public enum BrokenLineSpawnType
{
    收集物 = SpawnType.收集物,
    障碍物 = SpawnType.障碍物
}
