using UnityEngine;

/// <summary>
/// The level map of the level mode: its markers (LevelMapUI, on the same panel) show the levels of
/// ModelLevelManager, open or locked; a marker's tap makes that level the current one and opens its page.
/// </summary>
public class ModelLevel_Gamelevel : MonoBehaviour
{
    public const string Name = "ModelLevel_Gamelevel";
    public static ModelLevel_Gamelevel instance;
    public bool isFromGame;
    void Awake()
    {
        instance = this;
    }

    public static void Show(bool isFromGame)
    {
        UIManager.instance.ShowPanel(Name, 0);
        instance.isFromGame = isFromGame;
        LevelMapUI.instance.bindLevels();
    }

    /// <summary>A level's marker tapped: the level becomes the current one and its page grows from the marker.</summary>
    public void OnClickLevel(int level)
    {
        if (ModelLevelManager.instance.getModelLevelMessage(level) == null) return;
        ModelLevelManager.instance.CurLevelID = level;
        ModelLevelMapShowPanel.Show(LevelMapUI.instance.getMarkerPosition(level), level);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
