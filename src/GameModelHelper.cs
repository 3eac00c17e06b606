/*
 * Keeps one shared helper per starting item id, created on first request and reused afterwards.
 * Each helper maps an item id to a Resources path and caches only the prefabs that actually load.
 * loadModle instantiates the cached prefab, or creates an empty named GameObject when there is
 * none, then applies the layer and visibility.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the in-game models of one kind of item (roles from item 100, pets ...) from Resources
/// "Player/GameModel/&lt;prefix&gt;_&lt;item id&gt;", keeping the prefabs it has loaded.
/// </summary>
public class GameModelHelper
{
    private static readonly Dictionary<int, GameModelHelper> s_Helpers = new Dictionary<int, GameModelHelper>();

    public int startItemID;
    private readonly Dictionary<int, GameObject> m_DicModel = new Dictionary<int, GameObject>();

    public static GameModelHelper getGameModelHelperByItemIDStart(ItemIDCustom start) { return getGameModelHelperByItemIDStart((int)start); }

    public static GameModelHelper getGameModelHelperByItemIDStart(int start)
    {
        GameModelHelper helper;
        if (!s_Helpers.TryGetValue(start, out helper))
        {
            helper = new GameModelHelper { startItemID = start };
            s_Helpers[start] = helper;
        }
        return helper;
    }

    public Dictionary<int, GameObject> DicModel() { return m_DicModel; }

    /// <summary>
    /// Example: a role helper loads "Player/GameModel/Player_101" for item 101, and a helper
    /// started at 31 loads "Player/GameModel/Model31_37" for item 37.
    /// </summary>
    private string Prefix { get { return startItemID == (int)ItemIDCustom.RoleIDCustom ? "Player" : "Model" + startItemID; } }

    private GameObject Prefab(int itemId)
    {
        GameObject prefab;
        if (!m_DicModel.TryGetValue(itemId, out prefab))
        {
            prefab = Resources.Load<GameObject>("Player/GameModel/" + Prefix + "_" + itemId);
            // A missing prefab is not cached, so each later call for an absent item tries
            // Resources.Load again.
            if (prefab != null) m_DicModel[itemId] = prefab;
        }
        return prefab;
    }

    public bool HasModel(int itemId) { return Prefab(itemId) != null; }

    /// <summary>A new copy of the item's model, hidden when !isShow.</summary>
    public ModelInfoItem loadModle(int itemId, bool isUI = false, int layer = 0, bool isShow = true)
    {
        GameObject prefab = Prefab(itemId);
        // With no prefab the caller still gets an empty GameObject named like the prefab, so
        // HasModel is the way to tell the two cases apart.
        GameObject obj = prefab != null ? Object.Instantiate(prefab) : new GameObject(Prefix + "_" + itemId);
        // Layer 0 means the layer is left as instantiated.
        if (layer != 0) GameHelper.SetLayer(obj, layer);
        obj.SetActive(isShow);
        return new ModelInfoItem { itemId = itemId, modelObj = obj };
    }
}
