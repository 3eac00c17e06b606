using System.Collections.Generic;

/// <summary>The pets as the menus and pushes count them (ids 31 up, one per config row).</summary>
public partial class PetManager
{
    public static PetManager SharedPetManager()
    {
        return instance;
    }

    public int GetPetCount()
    {
        return PetCount;
    }

    public int GetSelectedPetId()
    {
        return cur_PetId;
    }

    public bool IsAllPetGot()
    {
        return GetLockedIds().Count == 0;
    }

    public bool IsAllPetEvoleToMax()
    {
        return IsAllPetGot() && GetUnMaxPetIds().Count == 0;
    }

    /// <summary>The pets not owned yet.</summary>
    public List<int> GetLockedIds()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < PetCount; i++)
        {
            if (ItemManager.instance.GetItem(31 + i).Count <= 0) ids.Add(31 + i);
        }
        return ids;
    }

    /// <summary>The owned pets below their highest level.</summary>
    public List<int> GetUnMaxPetIds()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < PetCount; i++)
        {
            PetAttr attr = GetPetAttribute(31 + i);
            if (attr != null && attr.isGet() && attr.Iitem.Level < attr.maxLevel) ids.Add(31 + i);
        }
        return ids;
    }
}
