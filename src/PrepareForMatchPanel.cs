/*
 * Drives the screen shown before a PK match. Show opens the panel through GameHelper, then
 * InitGame reads the chosen role index from ChallengeManager; that index feeds the role model, the
 * pet model and every equipment button. m_payAttr picks and caches the item data to display
 * according to m_ShowCustom, and RepeatRefreshModel builds the preview models from it. The click
 * handlers log a page event, hide this panel and open the weapon, wing, pet or skill screen, while
 * the back path returns to PKGameMainPanel.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 准备界面
/// </summary>
public class PrepareForMatchPanel : IptvPanel
{
    #region 属性
    public const string c_name = "PrepareForMatchPanel";

    /// <summary>
    /// Assigned in Awake; Show calls InitGame through it right after the panel is shown, so it must
    /// already be set by then.
    /// </summary>
    public static PrepareForMatchPanel _instance = null;

    public string m_stringLevelFormat;
    public GameObject matchPanel;
    public UIModelHelper m_model;
    public UIModelHelper m_modelPet;
    public List<PKEquipButton> m_PKEquipBuuton;

    public PayPosCustom m_ShowCustom;
    PayPosCustom m_oldShowCustom;
    /// <summary>
    /// Weapon item ID behind the cached _payAttr in RoleWeapon mode; a change in the role's current
    /// weapon ID triggers a reload.
    /// </summary>
    private int m_modelID = 1;

    public UIModelHelper weaponHelper;
    public List<GameObject> m_packageObj;

    private CallBack_Void s_CallBack;

    /// <summary>
    /// Role shown by the panel; InitGame overwrites it from ChallengeManager.SelectRoleIndex, and
    /// the data lookups and buttons all read it.
    /// </summary>
    public int m_roleIndex = 1;

    IPayData _payAttr;
    Item m_payItem
    {
        get
        {
            return m_payAttr.Iitem;
        }
    }
    /// <summary>
    /// Reloads _payAttr from the manager that matches m_ShowCustom. Weapon mode reloads when the
    /// role's current weapon item ID differs from m_modelID. Pet and default modes reload when the
    /// cached entry's showIndex differs from m_roleIndex. Wing and both skin modes reload only when
    /// the cache is empty or the mode differs from m_oldShowCustom. Example: changing m_roleIndex
    /// from 1 to 2 in default mode fails the showIndex check and fetches role 2.
    /// </summary>
    public IPayData m_payAttr
    {
        get
        {
            switch (m_ShowCustom)
            {
                case PayPosCustom.RoleWeapon:

                    int modelID = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_roleIndex).getCurWeaponItemID();
                    if (_payAttr == null || m_modelID != modelID || m_ShowCustom != m_oldShowCustom)
                    {
                        m_modelID = modelID;
                        _payAttr = EquipmentManage.instance.getEquipmentByItemID(modelID);
                    }
                    break;
                case PayPosCustom.RoleWing:

                    if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
                    {
                        _payAttr = WingManger.instance.getWingAttrsByItemIDByIndex(m_roleIndex);
                    }
                    break;
                case PayPosCustom.RolePet:

                    if (_payAttr == null || (_payAttr as PetAnimalConfigs).showIndex != m_roleIndex)
                    {
                        _payAttr = PetManger.instance.getPetAttrsByItemIDByIndex(m_roleIndex);
                    }
                    break;

                case PayPosCustom.GoldenSkin:

                    if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
                    {
                        _payAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_roleIndex);
                    }
                    break;

                case PayPosCustom.PureGoldenSkin:

                    if (_payAttr == null || m_ShowCustom != m_oldShowCustom)
                    {
                        _payAttr = GoldenSkinManger.instance.getSkinAttrsByItemIDByIndex(m_roleIndex);
                    }
                    break;

                default:

                    if (_payAttr == null || (_payAttr as RoleAttr).showIndex != m_roleIndex)
                    {
                        _payAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_roleIndex);
                    }
                    break;
            }
          
            return _payAttr;
        }
    }
    #endregion

    #region 方法

    void Awake()
    {
        _instance = this;
    }

    public static PrepareForMatchPanel instance
    {
        get { return _instance; }
    }

    public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        _instance.InitGame();
    }

    private void InitGame()
    {
        // The role index is set before Refresh so the models and buttons are built for the
        // selected role.
        m_roleIndex = ChallengeManager.SelectRoleIndex;
        Refresh(false, true);
    }

    void Refresh(bool isPlayAnimation, bool isModel = true)
    {
       RepeatRefreshModel();
        RefreshBtns();
    }

    void RepeatRefreshModel()
    {
        // Equipment items are not shown as themselves: the model shows the item for the role's
        // weaponModelID, with the extra init flag set. Any other tag shows m_payItem directly.
        if (m_payAttr.Iitem.tag == "equipment")
        {
            int roleWeaponID = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_roleIndex).weaponModelID;
            Item item = ItemManager.instance.GetItem(roleWeaponID);
            m_model.init(item, false,true);
            
        }
        else
        {
            m_model.init(m_payItem, false);
        }
        m_model.RefreshAnimation(true);

        // With pet data the main model already shows the pet, so the separate pet preview is left
        // unchanged.
        if (m_payAttr.Iitem.tag == "pet")
            return;

        // Stays null when PetManger has no current entry, so the pet preview is initialised with
        // no item.
        Item payItem = null;
        if (!GameHelper.isEmptyCurrent(PetManger.instance))
        {
            IPayData payData = GameHelper.getDataCurrent(PetManger.instance);
            payItem = payData.Iitem;
        }
       
        m_modelPet.init(payItem,false);

        m_modelPet.RefreshAnimation(true);
    }


    /// <summary>
    /// 刷新按钮上的数据
    /// </summary>
    public void RefreshBtns()
    {
        // Every button gets the same role index, so a role change needs RefreshBtns to run again.
        foreach (PKEquipButton eqb in m_PKEquipBuuton)
        {
            eqb.Init(m_roleIndex);
        }
    }

       /// <summary>
       ///  打开武器界面
       /// </summary>
    public void OnClickWeapon()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛准备界面", "武器按钮", "");
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        // Unlike the wing and pet handlers, this one hides UIModelShow before opening its screen.
        UIModelShow.Hide();
        WeaponUI.Show();
    }
      /// <summary>
      ///  打开战翅界面
      /// </summary>
    public void OnClickWarWing()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛准备界面", "战翅按钮", "");
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIModelShow.Show();
        WarWingUI.Show();
    }
    /// <summary>
    ///  打开铠兽界面
    /// </summary>
    public void OnClickPet()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛准备界面", "铠兽按钮", "");
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        UIModelShow.Show();

        PetUI.Show(true);
    }

    /// <summary>
    ///  打开技能界面
    /// </summary>
    public void OnClickSkill()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛准备界面", "技能按钮", "");
        RoleAttr pBAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(m_roleIndex);
        // The skill panel is shown before this panel is hidden, with the role's item ID and the
        // ChangePK mode.
        PKSkillPanel.Show(pBAttr.itemID,null,-1, PayPosCustom.ChangePK);

        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }



    public void OnStartMatchClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "PK赛准备界面", "开始匹配按钮", "");
        // Game data is saved and UI audio stopped before the matching panel appears.
        DataController.instance.SaveGameData(false);
        MusicManager.instance.StopUIAudio();
        matchPanel.SetActive(true);
    }

    //点击返回按钮
    public void OnBackClick()
    {
        Close();
        PKGameMainPanel.Show(true, ChallengeManager.SelectRoleIndex);
    }

    public void OnClose()
    {
        // While the match panel is active the request does nothing; otherwise it acts like the
        // back button. Cancel routes here too.
        if (matchPanel.activeSelf)
        {

        }
        else
            OnBackClick();
    }

    public override void Cancel()
    {
        OnClose();
    }

    private void Close(CallBack_Void callback, bool isStopBroadCast = true)
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        if (callback != null)
        {
            callback();
        }
    }

    private void Close()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }
    #endregion

}
