using System.Collections.Generic;
using UnityEngine;

/// <summary>Hands out the lightmap settings baked for a road's build groups, by road name and group index.</summary>
public class RoadBakingReceiver : MonoBehaviour
{
    public static RoadBakingReceiver Instance;

    private Dictionary<string, RoadBakingData> datas = new Dictionary<string, RoadBakingData>();

    void Awake()
    {
        Instance = this;
    }

    public RoadBakingData GetRoadBakingData(string roadName, int index)
    {
        RoadBakingData data;
        return datas.TryGetValue(roadName + "_" + index, out data) ? data : null;
    }
}
