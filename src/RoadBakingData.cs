using UnityEngine;

/// <summary>Lightmap settings of a build group's renderers, in renderer order.</summary>
[System.Serializable]
public class RoadBakingData
{
    [System.Serializable]
    public class RendererBaking
    {
        public int lightmapIndex = -1;
        public Vector4 lightmapTilingOffset = new Vector4(1, 1, 0, 0);
    }

    public RendererBaking[] roadBakingData;
}
