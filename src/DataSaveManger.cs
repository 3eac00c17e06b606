/// <summary>
/// Values by GameData_Type, saved through PlayerUtils.
/// </summary>
public class DataSaveManger
{
    static DataSaveManger self;

    public static DataSaveManger instance
    {
        get
        {
            // The instance is created on first access and reused after that.
            if (self == null) self = new DataSaveManger();
            return self;
        }
    }

    static string Key(GameData_Type type)
    {
        // Keys join a prefix with the enum member's name, so renaming a GameData_Type member
        // changes the key under which its value is saved.
        return "GameData_Type_" + type;
    }

    public int GetVal(GameData_Type type)
    {
        return PlayerUtils.GetInt(Key(type), 0);
    }

    public void SetVal(GameData_Type type, int value)
    {
        PlayerUtils.Save(Key(type), value);
    }

    /// <summary>
    /// Uses the same key scheme as the int methods, so a float and an int for one type share a key.
    /// </summary>
    public void SetValf(GameData_Type type, float value)
    {
        PlayerUtils.Save(Key(type), value);
    }
}
