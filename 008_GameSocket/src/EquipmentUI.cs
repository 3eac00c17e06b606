using UnityEngine;

/// <summary>The equipment screen of a role's equipment.</summary>
public class EquipmentUI : MonoBehaviour
{
    public enum EnterEquipType
    {
        normal,
    }

    public const string Name = "EquipmentPanel";
    public static EquipmentUI instance;
    public int equipId;
    public int depth;
    public EnterEquipType enterType;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int equipId, int depth, EnterEquipType enterType)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.equipId = equipId;
        instance.depth = depth;
        instance.enterType = enterType;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }
}
