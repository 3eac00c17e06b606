/// <summary>A saved obstacle layout of one road section (ObstacleGroup).</summary>
[System.Serializable]
public class ObstacleGroupData
{
    public ObstacleComponentFieldInfoData[] obstacleInfoList;
    public ObstacleContainerFieldInfoData[] obstacleContainerList;
    public PropSpawnInfoData[] propSpawnInfos;
    public PickupSpawnGroupData[] pickupGroups;
    public CameraParameterRecorderData[] cameraParameterRecord;
}
