using UnityEngine;

/// <summary>The level map of the level mode.</summary>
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
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
