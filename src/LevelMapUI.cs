using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level map's markers, one LevelSymbolItem a level of ModelLevelManager; it sits on the map's panel
/// (ModelLevel_Gamelevel). Its stars are hidden while a level's panel covers the map.
/// </summary>
public class LevelMapUI : MonoBehaviour
{
    public const string Name = ModelLevel_Gamelevel.Name;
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

    /// <summary>Binds a marker to each level, open up to the latest level reached.</summary>
    public void bindLevels()
    {
        List<ModelLevelMessage> levels = ModelLevelManager.instance.getModelLevelMessages();
        for (int i = 0; i < levels.Count; i++)
        {
            if (i == m_levelItems.Count)
            {
                var marker = new GameObject("Level" + levels[i].levelID).AddComponent<LevelSymbolItem>();
                marker.transform.SetParent(transform, false);
                marker.transform.localPosition = new Vector3(i * 200, 0, 0);
                m_levelItems.Add(marker);
            }
            m_levelItems[i].bindMessage(new ModelLevelSimpleMessage
            {
                id = levels[i].levelID,
                iconSpriteName = levels[i].iconSpriteName,
                target = levels[i].target + levels[i].Unit,
                isOpen = levels[i].levelID <= ModelLevelManager.instance.lastLevelIndex(),
                Full_Message = levels[i]
            });
        }
    }

    public Vector3 getMarkerPosition(int level)
    {
        LevelSymbolItem item = m_levelItems.Find(x => x.name == "Level" + level);
        return item == null ? Vector3.zero : item.transform.localPosition;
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
