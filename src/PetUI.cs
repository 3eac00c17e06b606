using UnityEngine;

/// <summary>
/// The pet screen: one pet card (PetUIItem) at a time, chosen with the pet buttons (PetButton) or the
/// remote's left/right; an egg bought or won but not hatched yet shows its egg.
/// </summary>
public class PetUI : IptvPanel
{
    public const string Name = "currentUI/PetUI";
    public static PetUI instance;
    /// <summary>Off while a pet card plays its feed or hatch animation: the cards take no click meanwhile.</summary>
    public static bool Is_CanClick = true;

    public PetUIItem m_PetItem;
    public GameObject objPetEgg;

    private int m_PetIndex;
    private bool m_IsFromPK;

    /// <summary>The pet shown, 0 for the first pet (id 31).</summary>
    public int SetPetIndex
    {
        set { m_PetIndex = Mathf.Clamp(value, 0, Mathf.Max(0, PetManager.instance.PetCount - 1)); }
    }

    void Awake()
    {
        instance = this;
    }

    /// <param name="_isFromPK">opened from the PK preparation, which comes back when the screen closes</param>
    public static void Show(bool _isFromPK = false)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, Name, UIManager.instance.GetTopPanelZ() + 500);
        Is_CanClick = true;
        instance.m_IsFromPK = _isFromPK;
        instance.SetPetIndex = PetManager.instance.cur_PetId > 0 ? PetManager.instance.cur_PetId - 31 : 0;
        instance.Refresh(false, true);
    }

    public void Refresh(bool _isPlayAnimation, bool _isModel)
    {
        m_PetItem.RefreshItem(31 + m_PetIndex, false, _isModel);
        ShowGetPetEgg(31 + m_PetIndex);
    }

    /// <summary>The pet's egg shows while the pet is owned and not yet hatched.</summary>
    public void ShowGetPetEgg(int _petId)
    {
        HatchState state = PetManager.instance.GetPetHatchState(_petId);
        objPetEgg.SetActive(state != HatchState.未购买 && state != HatchState.确认孵化完成升级阶段);
    }

    public override bool OnPressedLeft()
    {
        if (!Is_CanClick) return true;
        SetPetIndex = m_PetIndex - 1;
        Refresh(false, true);
        return true;
    }

    public override bool OnPressedRight()
    {
        if (!Is_CanClick) return true;
        SetPetIndex = m_PetIndex + 1;
        Refresh(false, true);
        return true;
    }

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, Name, false);
        if (m_IsFromPK) GameHelper.ShowPanelPoor(UIManager.instance, "PrepareForMatchPanel", 0);
    }

    public override void Cancel()
    {
        OnClose();
    }
}
