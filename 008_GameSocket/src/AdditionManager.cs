using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bonuses (AdditionAttr rows of Resources/AdditionConfig) that the equipped pet gives to a run:
/// score, coins and prop times.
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

    /// <summary>The sum of the bonuses of one type that the equipped pet gives at its level.</summary>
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
        return value;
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
