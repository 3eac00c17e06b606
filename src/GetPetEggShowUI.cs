/*
 * Shows a pet-egg reward panel. Show opens it, then uses the instance set in Awake to draw the pet
 * as an egg and put the item name in the title. The stored callback runs only from
 * OnClickCheckPet, after the panel closes.
 */
using UnityEngine;

using UnityEngine.UI;

public class GetPetEggShowUI : IptvPanel
{
    public static GetPetEggShowUI instance;

    public UIModelHelper m_UIModelHelper;

    public Text textTitle;

    CallBack_Void m_CallBack = null;

    private void Awake()
    {
        instance = this;
    }

    public static void Show(int _petId, CallBack_Void _callBack)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/GetPetEggShowUI", UIManager.instance.GetTopPanelZ() + 1000);
        // instance comes from Awake, so this call relies on the panel object having woken by now.
        instance.Refresh(_petId);

        instance.m_CallBack = _callBack;
    }

    private void Refresh(int _petId)
    {
        m_UIModelHelper.InitPet(_petId, EggState.Egg, false);
        Item _item = ItemManager.instance.GetItem(_petId);
        textTitle.text = "恭喜你获得<color=#FF0000>" + _item.name + "</color>宠物蛋!";
    }

    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/GetPetEggShowUI", true);
    }

    public void OnClickCheckPet()
    {
        OnClose();

        if (m_CallBack != null)
        {
            m_CallBack();
        }
    }
}
