using UnityEngine;

/// <summary>
/// The shared model stage of the pay panels (the panel "UIModelShow"): Show/Hide open and close it,
/// and the model in it is shown through its UIModelHelper.
/// </summary>
public class UIModelShow : MonoBehaviour
{
    public const string Name = "UIModelShow";
    public static UIModelShow instance;

    public GameObject m_model0;
    public UIModelHelper m_helper;

    void Awake()
    {
        instance = this;
        if (m_helper.m_modelParent == null) m_helper.m_modelParent = m_model0.transform;
    }

    public static void Show() { UIManager.instance.ShowPanel(Name); }
    public static void Hide() { UIManager.instance.HidePanel(Name, false); }

    public void init(int itemId, bool isShowPet = true, bool isRotate = false) { m_helper.init(itemId, isShowPet, isRotate); }
    public void init(Item item, bool isShowPet = true, bool isRotate = false) { m_helper.init(item, isShowPet, isRotate); }
    public void init(Item item, Item petItem, bool isRotate) { m_helper.init(item, petItem, isRotate); }
    public void playUpgradeAnimation() { m_helper.playUpgradeAnimation(); }
    public void PlayRoleUpgradeEffect() { m_helper.PlayRoleUpgradeEffect(); }
}
