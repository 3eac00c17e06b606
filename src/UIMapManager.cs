using UnityEngine;

/// <summary>Opens the level mode's map screen (LevelMapUI) when the player sets out from the preparation panel.</summary>
public class UIMapManager : MonoBehaviour
{
    private static UIMapManager _instance;

    public static UIMapManager instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameObject("UIMapManager").AddComponent<UIMapManager>();
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void ShowMap()
    {
        UIManager.instance.ShowPanel(LevelMapUI.Name);
        if (LevelMapUI.instance != null)
            LevelMapUI.instance.setStarVisible(true);
    }
}
