using System.Collections.Generic;

/// <summary>
/// Game values by G_DataType (and an index for the ones kept per slot). Every value is saved through
/// PlayerUtils; a read with saved == false gives only what was set since the start (a run's own values).
/// </summary>
public static class GameDataManager
{
    public static GameChannel currentChannel = GameChannel.Default;
    static readonly Dictionary<string, int> session = new Dictionary<string, int>();
    static readonly Dictionary<ItemID, int> costItems = new Dictionary<ItemID, int>();

    static string Key(G_DataType type, int index)
    {
        return "G_DataType_" + (int)type + "_" + index;
    }

    public static int getVali(G_DataType type, bool saved = true)
    {
        return getVali(type, 0, saved);
    }

    public static int getVali(G_DataType type, int index, bool saved = true)
    {
        int value;
        if (!saved) return session.TryGetValue(Key(type, index), out value) ? value : 0;
        return PlayerUtils.GetInt(Key(type, index), 0);
    }

    public static void setVal(G_DataType type, int value)
    {
        setVal(type, 0, value);
    }

    static void setVal(G_DataType type, int index, int value)
    {
        session[Key(type, index)] = value;
        PlayerUtils.Save(Key(type, index), value);
    }

    public static void addVal(G_DataType type, int add)
    {
        addVal(type, 0, add);
    }

    public static void addVal(G_DataType type, int index, int add)
    {
        setVal(type, index, getVali(type, index) + add);
    }

    /// <summary>Counts the items used up since the start.</summary>
    public static void addCostItem(ItemID itemId, int count)
    {
        int used;
        costItems.TryGetValue(itemId, out used);
        costItems[itemId] = used + count;
    }

    public static int getCurrentRoleId()
    {
        return getVali(G_DataType.SelRoleID);
    }

    public static int getCurrentPetId()
    {
        return getVali(G_DataType.SelPetID);
    }

    public static int GetCurrentGameMode()
    {
        return getVali(G_DataType.GameStyle);
    }

    public static GameChannel getCurrentChannel()
    {
        return currentChannel;
    }
}
