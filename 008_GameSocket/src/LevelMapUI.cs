using System.Collections.Generic;
using UnityEngine;

/// <summary>The level mode's map: a marker per level (LevelSymbolItem); its stars are hidden while a level's panel covers the map.</summary>
public class LevelMapUI : MonoBehaviour
{
    public const string Name = "LevelMapUI";
    public static LevelMapUI instance;
    [SerializeField] List<LevelSymbolItem> m_levelItems = new List<LevelSymbolItem>();

    void Awake()
    {
        instance = this;
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name);
    }

    /// <summary>false hides every marker's stars; true shows them again as each marker's level earned them.</summary>
    public void setStarVisible(bool visible)
    {
        foreach (var item in m_levelItems)
        {
            if (visible)
            {
                item.Flush();
            }
            else
            {
                foreach (var star in item.stars) star.gameObject.SetActive(false);
            }
        }
    }
}
