/// <summary>A saved decoration layout of one road section (BuildGroupNew).</summary>
[System.Serializable]
public class BuildGroupData
{
    public BuildInfoData[] buildList;
    public DeadTriggerData[] deadZone;
    public BoxColliderData[] boxCollider;
    public RoadChangeData[] roadChange;
    public RoadSplineData[] roadSpline;
    public BuildPathSelectData[] buildPathSelect;
}
