using UnityEngine;

/// <summary>The pet gift offer (the menu opens it by its panel name, "GifPanel").</summary>
public class PetGifPanel : MonoBehaviour
{
    public const string Name = "GifPanel";
    public static PetGifPanel instance;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int depth)
    {
        UIManager.instance.ShowPanel(Name, depth);

    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
