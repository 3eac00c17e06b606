using UnityEngine;

/// <summary>
/// Holds the saved data of a road section's layout (an ObstacleGroupData or a BuildGroupData),
/// made on first request after the kind of group beside it.
/// </summary>
public class DataSerializableProxyBehavior : MonoBehaviour
{
    public object data;

    public object GetDataSerializable()
    {
        if (data == null)
        {
            if (GetComponent<ObstacleGroup>() != null) data = new ObstacleGroupData();
            else if (GetComponent<BuildGroupNew>() != null) data = new BuildGroupData();
        }
        return data;
    }
}
