using UnityEngine;

/// <summary>The menu's seasonal dressing: whether the snow effect covers the main menu.</summary>
public class MonsterTypeManager : MonoBehaviour
{
    public static MonsterTypeManager instance;
    public bool ShowSnowEffect;

    void Awake()
    {
        instance = this;
    }
}
