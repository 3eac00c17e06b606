/*
 * Fills an attribute panel for a weapon, pet, wing or golden skin: icon, name, level text and
 * three stat bars that each show a current value, the next level's value and a maximum. Init
 * stores the data and the page type, then LoadModel writes a default level text and, by page type,
 * casts the data and calls the matching Refresh method. Each Refresh method fills slots 0 to 2 of
 * m_sliderProper, taking labels from m_weaponName, m_petName or m_wingName. Disabling the object
 * destroys m_model if it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PayTwiceAttribute : MonoBehaviour
{
    #region Fields
    /// <summary>
    /// 模型帮助组件
    /// </summary>
    public UIModelHelper m_mode;

    public Text m_labelName;

    /// <summary>
    /// 等级值
    /// </summary>
    public Text m_level;

    /// <summary>
    /// 下一次伤害
    /// </summary>
    public Image m_image;

    /// <summary>
    /// 所有属性
    /// </summary>
    public List<SliderProperty> m_sliderProper;

    /// <summary>
    /// 当前模型
    /// </summary>
    private GameObject m_model;

    /// <summary>
    /// Page type passed to Init; LoadModel uses it to choose the cast and the Refresh method.
    /// </summary>
    private PayPosCustom m_showCustom;

    /// <summary>
    /// Data passed to Init; the pet, wing and skin Refresh methods read the displayed name from it.
    /// </summary>
    private IPayData m_ipaData;

    public Image m_icon;

    /// <summary>
    /// Weapon labels: index 0 for the power bar, index 1 for the attack bar.
    /// </summary>
    public List<string> m_weaponName;
    /// <summary>
    /// Pet labels: 0 attack, 1 attack speed, 2 skill damage.
    /// </summary>
    public List<string> m_petName;
    /// <summary>
    /// Wing labels: 0 life, 1 attack, 2 defense; golden skins use the same labels.
    /// </summary>
    public List<string> m_wingName;

    public Text m_weaponTip;

    /// <summary>
    /// 记录模型名称和模型预设体<模型名称,预设体>
    /// </summary>
    private Dictionary<string, GameObject> m_dicModel = new Dictionary<string, GameObject>();
    #endregion

    private void Awake()
    {
        // Emptied on every Awake, so entries never carry over from an earlier activation.
        m_dicModel.Clear();
    }

    /// <summary>
    /// Must be given data whose runtime type matches the page type, because LoadModel casts with as
    /// and uses the result straight away.
    /// </summary>
    public void Init(IPayData paydata, PayPosCustom showCustom)
    {
        m_showCustom = showCustom;
        m_ipaData = paydata ;
        LoadModel();
        HowinLog.Log("itemId=="+paydata.Iitem.itemId);
    }

    #region Functions

    void LoadModel()
    {
        // Default "level/max" text; the weapon branch overwrites it with its own format.
        m_level.text = GameHelper.getLevel(m_ipaData) + "/" + m_ipaData.getMaxLevel();
        // Hidden first, so only the weapon page can show the tip.
        m_weaponTip.gameObject.SetActive(false);
        switch (m_showCustom)
        {
            case PayPosCustom.TAG_WEAPON_PAGE:
                EquipmentConfig weaponconfig = this.m_ipaData as EquipmentConfig;

                if (!DataController.instance.UseValidateUI())
                {
                    // The tip shows only when UseValidateUI returns false and the weapon's step
                    // level is below 3.
                    m_weaponTip.gameObject.SetActive(weaponconfig.getWeaponStepLv() < 3);
                }


                RoleAttr role = RoleManager.instance.getRoleAttrsByItemIDByIndex(weaponconfig.index);
                // Uses this item's ID if it equals the role's weaponID + 2, otherwise itemID + 1.
                // For example, with weaponID 100, item 102 stays 102 and item 101 becomes 102.
                int weaponid = weaponconfig.itemID == role.weaponID + 2 ? weaponconfig.itemID : (weaponconfig.itemID + 1);
                EquipmentConfig equip = EquipmentManage.instance.getEquipmentByItemID(weaponid);

                RefreshWeaponAttrInfo(equip, role);
                break;
            case PayPosCustom.TAG_BOUKN_CAST:
                PetAnimalConfigs pet = this.m_ipaData as PetAnimalConfigs;

                RefreshPetAttrInfo(pet);
                break;
            case PayPosCustom.TAG_WING_PAGE:
                WingConfig wing = this.m_ipaData as WingConfig;
                RefreshWingAttrInfo(wing);
                Item item = ItemManager.instance.GetItem(wing.WingModeID);

                break;
            case PayPosCustom.TAG_GOLDENSKIN_BTN:
                GoldenSkinConfig skin = this.m_ipaData as GoldenSkinConfig;
                RefreshSkingAttrInfo(skin);
                break;

        }
    }
    /// <summary>
    /// 刷新武器的属性信息
    /// </summary>
    /// <param name="weapon"></param>
    public void RefreshWeaponAttrInfo(EquipmentConfig weapon, RoleAttr role){
        GameHelper.SetSpriteCustom(m_icon, weapon.smallLogo);
        this.m_labelName.text = weapon.Iitem.name;
        // When equipmentID is a multiple of 3, the plain "level/max" is shown. Otherwise the cap
        // shown is max - 1, and a maxed weapon shows level - 1. With max 10 and equipmentID 4,
        // level 10 shows "9/9" and level 5 shows "5/9".
        if (weapon.equipmentID % 3 == 0)
        {
            m_level.text = GameHelper.getLevel(weapon) + "/" + weapon.getMaxLevel();
        }
        else
        {
            int lev =GameHelper.isMaxLevel(weapon)?GameHelper.getLevel(weapon) -1 :  GameHelper.getLevel(weapon);
            m_level.text = lev + "/" + (weapon.getMaxLevel() - 1);
        }
        int curAttribtueValue = weapon.getAttackDataByLevel(GameHelper.getLevel(weapon));
        // The next value is read at level + 1, including when the weapon is already at its maximum
        // level.
        int nextAttribtueValue = weapon.getAttackDataByLevel(GameHelper.getLevel(weapon) + 1);
        int attributeMaxValue = weapon.attackMax;
        //战力加成
        int curVip = DataController.instance.CalculatePowerAddition(0, curAttribtueValue, 0);
        int nextVip = DataController.instance.CalculatePowerAddition(0, nextAttribtueValue, 0);
        int vipMaxValue = weapon.fightMax;

        // Slot 1 holds attack and slot 0 holds power. Slot 2 gets false and zeros because weapons
        // show only two stats.
        m_sliderProper[1].Init(true, m_weaponName[1], curAttribtueValue, nextAttribtueValue, attributeMaxValue);
        m_sliderProper[0].Init(true,m_weaponName[0], curVip, nextVip, vipMaxValue);
        m_sliderProper[2].Init(false, "", 0, 0, 0);
    }

    /// <summary>
    /// 刷新翅膀的属性信息
    /// </summary>
    /// <param name="wing"></param>
    public void RefreshWingAttrInfo(WingConfig wing){
        GameHelper.SetSpriteCustom(m_icon, wing.WingIcon);
        // Reads the name from m_ipaData rather than from wing; from LoadModel these are the same
        // object.
        this.m_labelName.text = this.m_ipaData.Iitem.name;
        //生命
        int curBloodValue = wing.getBloodDataByLevel(GameHelper.getLevel(wing));
        int nextBloodValue = wing.getBloodDataByLevel(GameHelper.getLevel(wing) + 1);
        int bloodMaxValue = wing.bloodMax;
        //攻击
        int curAttackValue = wing.getAttackDataByLevel(GameHelper.getLevel(wing));
        int nextAttackValue = wing.getAttackDataByLevel(GameHelper.getLevel(wing) + 1);
        int attackMaxValue = wing.attackMax;
        //防御
        int curDelenceValue = wing.getDefenseDataByLevel(GameHelper.getLevel(wing));
        int nextDelenceValue = wing.getDefenseDataByLevel(GameHelper.getLevel(wing) + 1);
        int delenceMaxValue = wing.defenseMax;

        // Slot order matches the label order: life, attack, defense.
        m_sliderProper[0].Init(true,m_wingName[0],curBloodValue,nextBloodValue,bloodMaxValue);
        m_sliderProper[1].Init(true,m_wingName[1], curAttackValue, nextAttackValue, attackMaxValue);
        m_sliderProper[2].Init(true,m_wingName[2], curDelenceValue, nextDelenceValue, delenceMaxValue);
    }

    /// <summary>
    /// 刷新皮肤的属性信息
    /// </summary>
    /// <param name="skin"></param>
    public void RefreshSkingAttrInfo(GoldenSkinConfig skin){
        GameHelper.SetSpriteCustom(m_icon, skin.SkinIcon);

        this.m_labelName.text = this.m_ipaData.Iitem.name;
        //生命
        int curBloodValue = skin.getBloodDataByLevel(GameHelper.getLevel(skin));
        int nextBloodValue = skin.getBloodDataByLevel(GameHelper.getLevel(skin) + 1);
        int bloodMaxValue = skin.bloodMax;
        //攻击
        int curAttackValue = skin.getAttackDataByLevel(GameHelper.getLevel(skin));
        int nextAttackValue = skin.getAttackDataByLevel(GameHelper.getLevel(skin) + 1);
        int attackMaxValue = skin.attackMax;
        //防御
        int curDelenceValue = skin.getDefenseDataByLevel(GameHelper.getLevel(skin));
        int nextDelenceValue = skin.getDefenseDataByLevel(GameHelper.getLevel(skin) + 1);
        int delenceMaxValue = skin.defenseMax;

        // Skins reuse the wing labels, so m_wingName must hold three entries for this page too.
        m_sliderProper[0].Init(true, m_wingName[0], curBloodValue, nextBloodValue, bloodMaxValue);
        m_sliderProper[1].Init(true, m_wingName[1], curAttackValue, nextAttackValue, attackMaxValue);
        m_sliderProper[2].Init(true, m_wingName[2], curDelenceValue, nextDelenceValue, delenceMaxValue);
    }

    public void RefreshPetAttrInfo(PetAnimalConfigs pet){
        GameHelper.SetSpriteCustom(m_icon, pet.petIcon);
        this.m_labelName.text = this.m_ipaData.Iitem.name;
        //攻速
        int curAttackSpeedValue = (int)pet.getAttackSpeedShowByLevel(GameHelper.getLevel(pet));
        int nextAttackSpeedValue = (int)pet.getAttackSpeedShowByLevel(GameHelper.getLevel(pet) + 1);
        int attackSpeedMaxValue = pet.AttackSpeedMax();
        //攻击
        int curAttackValue = pet.getAttackDataByLevel(GameHelper.getLevel(pet));
        int nextAttackValue = pet.getAttackDataByLevel(GameHelper.getLevel(pet) + 1);
        int attackMaxValue = pet.attackMax;
        //技能伤害
        int curSkillPowerValue = pet.getSkillPowerDataByLevel(GameHelper.getLevel(pet));
        int nextSkillPowerValue = pet.getSkillPowerDataByLevel(GameHelper.getLevel(pet) + 1);
        int skillPowerMaxValue = pet.skillPowerMax;

        // Slot 0 is attack and slot 1 is attack speed, the reverse of the order the values are
        // computed in.
        m_sliderProper[0].Init(true,m_petName[0], curAttackValue, nextAttackValue, attackMaxValue);
        m_sliderProper[1].Init(true,m_petName[1], curAttackSpeedValue, nextAttackSpeedValue, attackSpeedMaxValue);
        m_sliderProper[2].Init(true,m_petName[2], curSkillPowerValue, nextSkillPowerValue, skillPowerMaxValue);
    }

    private void destroyModel()
    {
        if (m_model != null)
        {
            Destroy(m_model);
        }
    }
    /// <summary>
    /// Destroys the current model whenever the panel is disabled.
    /// </summary>
    void OnDisable()
    {
        destroyModel();
    }

    #endregion


}
