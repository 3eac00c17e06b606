/*
 * A lazy singleton that hands out one TrackMaterial per track type: it creates the material on the
 * first request and returns that same object for every later request with that type.
 */
using System.Collections.Generic;

public class TrackMaterialFactory
{
    private static TrackMaterialFactory instance;
    public static TrackMaterialFactory Instance { get { return instance ?? (instance = new TrackMaterialFactory()); } }

    private Dictionary<int, TrackMaterial> materials = new Dictionary<int, TrackMaterial>();

    public TrackMaterial GetMaterial(int trackType)
    {
        TrackMaterial m;
        if (!materials.TryGetValue(trackType, out m)) materials.Add(trackType, m = new TrackMaterial());
        return m;
    }
}
