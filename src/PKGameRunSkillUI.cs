/*
 * Resolves the current role's PK skills and its pet skill into static configs, then hands them to
 * the self and special skill buttons. The self and special getters rerun InitSkills on every read,
 * so they follow the current role and the recorded skill choice. The pet skill loads on first read
 * and reloads only through init, RefreshPetMsg and the upgrade event. ShowGuid slides the first
 * skill button from a guide marker to its home position, with m_isLockButton set until it lands.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class PKGameRunSkillUI : MonoBehaviour
{
    /// <summary>
    /// Looked up afresh from the saved current role on each access, so a role change is picked up
    /// without reinitialising.
    /// </summary>
    static RoleAttr m_roleAttr {
        get {
            return RoleManager.instance.getRoleAttr(GameDataManager.getVali(G_DataType.CURRENTROLE));
        }
    }
    static SkillConfig _pkSkillSelf;//自己特技
    static SkillConfig _pkSkillSpecial;//技能招式
    [HideInInspector]
    public bool m_isGuid = false;
    [HideInInspector]
    public bool m_isLockButton = false;
    private static SkillConfig _skillPet;
    public List<Transform> m_listSkillButton;
    public PKGameRunSkillButton pkSkillSelfButton;
    public PKGameRunSkillButton pkSkillRollButton;
    public PKGameRunSkillButton pkSkillSpecialButton;
    public Animator m_animatorSkill;
    public Image m_imageSkill;
    public Image m_imageSkillName;
    public Animator m_animatorSkill1;
    public Image m_imageSkill1;
    public Image m_imageSkillName1;
    private Vector3 m_vec3Position;

    public float m_FdurationGuid;
    public GameObject m_objectButtonGuid;
    public static PetAnimalConfigs s_petConfig;

    public static SkillConfig s_pkSkillSelfButton
    {
        get
        {
            InitSkills();
            return _pkSkillSelf;
        }
    }
    public static SkillConfig s_pkSkillSpecialButton
    {
        get
        {
            InitSkills();
            return _pkSkillSpecial;
        }
    }
    public static SkillConfig s_skillPet
    {
        get
        {
            if (_skillPet == null)
            {
                initPetSkill();
            }
            return _skillPet;
        }
    }
    public void Awake()
    {
        // Caches the first button's home position, which ShowGuid tweens back to; Awake must run
        // before ShowGuid.
        m_vec3Position = m_listSkillButton[0].transform.localPosition; 
    }
    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgrade);
    }
    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgrade);
    }
    public void OnItemUpgrade(object sender, GameEvent evt)
    {
        InitSkills();
        initPetSkill();
    }
    public void ShowButtonSkill(bool isShowButton)
    {
        for (int i = 0; i < m_listSkillButton.Count; i++)
        {
            m_listSkillButton[i].gameObject.SetActive(isShowButton);
        }
    }
    public void ShowGuid(CallBack_Void callback)
    {
        m_isGuid = true;
        m_isLockButton = true;
        m_listSkillButton[0].gameObject.SetActive(true);
        m_listSkillButton[0].transform.localPosition = m_objectButtonGuid.transform.localPosition;
        // The button jumps to the guide marker and tweens home over m_FdurationGuid seconds. The
        // lock clears and the callback runs only when the tween completes, while m_isGuid stays
        // true until the teaching UI clears it.
        m_listSkillButton[0].transform.DOLocalMove(m_vec3Position, m_FdurationGuid).OnComplete(delegate() 
        {
            m_isLockButton = false;
            if (callback != null) {
                callback();
            }
        });
    }
 
    static void initPetSkill()
    {
        RoleAttr _roleAttr = RoleManager.instance.getRoleAttrsByItemID(RoleManager.instance.curRoleID);
        int petID = GameDataManager.getVali(G_DataType.JINGLING);
        DortanorLog.Error(new object[] { "petID", petID });
        // A saved pet ID of -1 falls back to the role's pushed pet; otherwise the config is looked
        // up by the saved ID plus 31. Both paths take the pet's skill from the config's skillID.
        if (petID == -1)
        {
            int _petID = _roleAttr.getPushPetID();
            s_petConfig = PetManger.instance.getPetAttrsByItemID(_petID);
            _skillPet = SkillManager.instance.getSkillAttrsBySkillID(s_petConfig.skillID);
        }
        else
        {
            s_petConfig = PetManger.instance.getPetAttrsByItemID(petID + 31);
            _skillPet = SkillManager.instance.getSkillAttrsBySkillID(s_petConfig.skillID);
        }
    }

   static void InitSkills()
    {
        _pkSkillSelf = SkillManager.instance.getSkillAttrsBySkillID(m_roleAttr.pkSkillInfoIds[0]);
        // The special skill is the role's skill ID at the slot recorded for this role's showIndex,
        // so a recorded slot outside skillInfoIds throws.
        _pkSkillSpecial = SkillManager.instance.getSkillAttrsBySkillID(m_roleAttr.skillInfoIds[PKRecordUserSkill.Instance.GetRoleSkillID(m_roleAttr.showIndex)]);
    }
    public void init()
    {
        gameObject.SetActive(true);
        initData();
    }
    /// <summary>
    /// 宠物选择玩家不点击确定的时候刷新本场的宠物数据
    /// </summary>
    public void RefreshPetMsg()
    {
        initPetSkill();
    }
    void initData()
    {
        m_animatorSkill.gameObject.SetActive(false);
        m_animatorSkill1.gameObject.SetActive(false);
        initPetSkill();
        // Refresh already reads the configs through the getters, which run InitSkills, so the
        // InitSkills call after it only reloads them again.
        Refresh();
        InitSkills();
    }
    public void Refresh()
    {
        RefreshButton();
    }
    void RefreshButton()
    {
        // Only the self and special buttons are initialised here; the roll button is left
        // untouched.
        pkSkillSelfButton.init(s_pkSkillSelfButton);
        pkSkillSpecialButton.init(s_pkSkillSpecialButton);
    }
}
