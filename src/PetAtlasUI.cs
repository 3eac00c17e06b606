using UnityEngine;

/// <summary>The atlas of the pets, closed when a run starts.</summary>
public class PetAtlasUI : MonoBehaviour
{
    public const string Name = "PetAtlasPanel";
    public static PetAtlasUI instance;

    void Awake()
    {
        instance = this;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
