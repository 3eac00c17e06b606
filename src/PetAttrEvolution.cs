// PetAttribute, the name some callers give a pet's config, is PetAttr.
global using PetAttribute = PetAttr;

/// <summary>
/// A pet's growth as the order restore and the exchanges see it: its level, the level a one-key
/// upgrade leads to, and the fragments that stand for the pet.
/// </summary>
public partial class PetAttr
{
    public int m_EvoLevel
    {
        get { return Iitem.Level; }
    }

    /// <summary>A pet grows in one stage, so every upgrade leads to its highest level.</summary>
    public int GetEvoTargetLevel(int evoLevel)
    {
        return evoLevel < maxLevel ? maxLevel : evoLevel;
    }

    /// <summary>After a one-key upgrade to the top: the pet is owned and fully hatched.</summary>
    public void OneKeyUpgradeResult(bool result)
    {
        if (!result) return;
        if (Iitem.Count <= 0) ItemManager.instance.AddItem(itemId, 1);
        PetManager.instance.SavePetHatchState(itemId, HatchState.确认孵化完成升级阶段);
    }

    /// <summary>The fragments (item and count) that the pet's unlock price asks for.</summary>
    public Item GetChargeCostItem()
    {
        PayConfigItem price = PayConfigManager.getPayConfig(unlockPayconfigId);
        return ItemManager.instance.CloneItem(price.buyInFragmentId, price.priceInFragment);
    }
}
