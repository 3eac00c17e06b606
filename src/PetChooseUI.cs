using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The pet offer of the roles screen (RolesUI): one pet shown with its name and level; an owned pet is
/// taken along into the runs.
/// </summary>
public class PetChooseUI : IptvPanel
{
    public const string Name = "currentUI/PetChooseUI";
    public static PetChooseUI instance;

    public Text textName;
    public Text textLevel;
    private int m_PetId;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int _petId)
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        PetAttr pet = PetManager.instance.GetPetAttribute(_petId);
        instance.m_PetId = pet.itemId;
        instance.textName.text = pet.Iitem.name;
        instance.textLevel.text = "等级" + pet.Iitem.Level;
    }

    public void OnClickChoose()
    {
        MusicManager.instance.PlayButtonClick();
        if (ItemManager.instance.GetItem(m_PetId).Count > 0) PetManager.instance.cur_PetId = m_PetId;
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, true);
    }

    public override void Cancel()
    {
        OnClose();
    }
}
