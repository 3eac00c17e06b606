using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The bonuses (AdditionAttr rows of Resources/AdditionConfig) that the equipped pet, the role's shoes and
/// the role's level give to a run: score, coins and prop times.
/// </summary>
public class AdditionManager
{
    private static AdditionManager m_Instance;
    public static AdditionManager instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new AdditionManager();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    private List<AdditionItem> m_AdditionAttrs = new List<AdditionItem>();

    private void Init()
    {
        FileUtil.loadConfig("AdditionConfig", ref m_AdditionAttrs);
        if (m_AdditionAttrs == null) m_AdditionAttrs = new List<AdditionItem>();
    }

    public AdditionAttr GetAdditionAttr(int _id)
    {
        return m_AdditionAttrs.Find(a => a.id == _id);
    }

    /// <summary>The addition row of a level's property id (its free item and text); a blank row when none.</summary>
    public AdditionItem GetAddition(int _id)
    {
        return m_AdditionAttrs.Find(a => a.id == _id) ?? new AdditionItem { id = _id };
    }

    /// <summary>
    /// The sum of the bonuses of one type: the equipped pet's at its level, the current role's shoes' at
    /// theirs and the current role's level bonus.
    /// </summary>
    public float GetAddition(AdditionType _type)
    {
        float value = 0;
        if (PetManager.instance != null && PetManager.instance.cur_PetId > 0)
        {
            PetAttr pet = PetManager.instance.GetPetAttribute(PetManager.instance.cur_PetId);
            AdditionAttr attr = pet != null ? GetAdditionAttr(pet.additionId) : null;
            if (attr != null && pet.isGet() && (AdditionType)attr.type == _type)
                value += attr.GetAdditionValue(pet.Iitem.Level);
        }
        return value + ShoesAddition(_type) + RoleLevelAddition(_type);
    }

    /// <summary>The shoes' score and coin bonus (ShoesUI's 结算分数加成); their time bonuses are seconds, not a share.</summary>
    private float ShoesAddition(AdditionType _type)
    {
        if (ShoesManager.instance == null || _type > AdditionType.金币和积分) return 0;
        int shoesId = ShoesManager.instance.cur_ShoesId;
        ShoesAttr shoes = shoesId > 0 ? ShoesManager.instance.GetShoesAttr(shoesId) : null;
        AdditionAttr attr = shoes != null ? GetAdditionAttr(shoes.additionId) : null;
        return attr != null && (AdditionType)attr.type == _type ? shoes.GetAdditionNum(shoes.Iitem.Level) : 0;
    }

    /// <summary>
    /// The role level's bonus to coins and prop times, as RoleUpgradeUI shows it: the role table's attr of
    /// that level, "金币加成,10%" ("无" for none).
    /// </summary>
    private float RoleLevelAddition(AdditionType _type)
    {
        if (_type == AdditionType.积分 || _type == AdditionType.金币和积分 || ItemManager.instance == null) return 0;
        RoleAttr role = RoleManager.instance.GetRoleAttrsByItemID(RoleManager.instance.cur_RoleId);
        int level = role != null ? ItemManager.instance.GetItem(role.itemID).Level : 0;
        string[] attrs = role != null ? new[] { role.attr1, role.attr2, role.attr3, role.attr4, role.attr5 } : new string[0];
        string[] parts = level >= 1 && level <= attrs.Length ? attrs[level - 1].Split(',') : new string[0];
        float percent;
        return parts.Length > 1 && float.TryParse(parts[1].TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture, out percent) ? percent / 100f : 0;
    }

    public float GetPropTimeAddition(AdditionType _type)
    {
        return GetAddition(_type);
    }

    /// <summary>The start flight has no time of its own in PropManager: its base time and bonus come from here.</summary>
    public float GetStartFlyTimeAddition(AdditionType _type)
    {
        return PropManager.MaxStartFlyerTime * (1 + GetAddition(_type));
    }

    /// <summary>The run's score with the score bonuses.</summary>
    public int ScoreTotalCalculation()
    {
        float score = BearUIManager.getInstance().mInf.GetGameScore();
        return Mathf.FloorToInt(score * (1 + GetAddition(AdditionType.积分) + GetAddition(AdditionType.金币和积分)));
    }

    /// <summary>The run's coins with the coin bonuses.</summary>
    public int CoinTotalCalculation()
    {
        int coin = BearUIManager.getInstance().mInf.GetPlayCoin();
        return Mathf.FloorToInt(coin * (1 + GetAddition(AdditionType.金币) + GetAddition(AdditionType.金币和积分)));
    }
}
