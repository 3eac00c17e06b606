/*
 * Shows a full-screen weapon transition above every open panel. It loads the current role's weapon
 * model, plays its sound and particles, and on WaitAnimation hides itself and runs an optional
 * one-shot callback.
 */
using UnityEngine;

public class TransitionsPanel : IptvPanel
{

    public static TransitionsPanel instance;
    public const string c_name = "TransitionsPanel";

    public UIModelHelper m_mode;

    public void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Raising z by 500 over the top panel puts it in front of whatever is open. The model is set
    /// before the particles start.
    /// </summary>
    public static void Show()
    {
        UIManager.instance.ShowPanel(c_name, UIManager.instance.GetTopPanelZ() + 500);
        instance.SetWeaponModel();
        instance.OnEnablef();
    }

    void OnEnablef()
    {
        HowinLog.Error("OnEnablef");
        PlayParticleWeapon();
    }
    public void SetParticle()
    {
    }

    /// <summary>
    /// Weapon item IDs divisible by 3 are used as they are; others go up by one, so 9 stays 9 while
    /// 7 becomes 8. The sound index is that item's ID minus 950.
    /// </summary>
    public void SetWeaponModel()
    {
        var role = GameHelper.getDataCurrent(RoleManager.instance) as RoleAttr;
        var config = EquipmentManage.instance.getEquipmentByItemID(role.getCurWeaponItemID());
        var item = ItemManager.instance.GetItem(config.itemID % 3 == 0 ? config.itemID : config.itemID + 1);
        HowinLog.Log(config.itemID, item.tag);

        m_mode.init(item, false, false);
        MusicManager.instance.PlayEquipmentUpgrade(item.itemId - 950);
    }

    public GameObject m_paricletWeapon;
    public PosInfo m_paricletWeaponPos;

    public CallBack_Void callBack;
    /// <summary>
    /// The callback is cleared after it runs, so each assignment fires at most once.
    /// </summary>
    public void WaitAnimation()
    {
        UIManager.instance.HidePanel(c_name);
        if (callBack != null) callBack();
        callBack = null;
    }

    /// <summary>
    /// Applies the single stored transform, then restarts all child particle systems, inactive ones
    /// included.
    /// </summary>
    public void PlayParticleWeapon()
    {
        m_paricletWeapon.SetActive(true);
        m_paricletWeapon.transform.localPosition = m_paricletWeaponPos.pos;
        m_paricletWeapon.transform.localEulerAngles = m_paricletWeaponPos.rotate;
        m_paricletWeapon.transform.localScale = Vector3.one * m_paricletWeaponPos.size;
        var particleConfig = m_paricletWeapon.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particleConfig.Length; i++)
        {
            particleConfig[i].Play();
        }
    }
}
