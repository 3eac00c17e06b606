/// <summary>Progress values shared by several panels (money tree, friend visits, counters), kept through PlayerUtils.</summary>
public static class CommonDefine
{
    /// <summary>
    /// Reads an int saved under "CommonDefine_" plus the key, returning 0 when nothing has been
    /// saved; the two-argument overload with the same name writes it.
    /// </summary>
    static int I(string key) { return PlayerUtils.GetInt("CommonDefine_" + key, 0); }
    static void I(string key, int value) { PlayerUtils.Save("CommonDefine_" + key, value); }

    public static int TreeAnimationStage { get { return I("TreeAnimationStage"); } set { I("TreeAnimationStage", value); } }
    /// <summary>
    /// Stored as a float under its own prefixed key rather than through the int helpers, and read
    /// as 0 when unset.
    /// </summary>
    public static float PlantingTreeEnergyPot { get { return PlayerUtils.GetFloat("CommonDefine_PlantingTreeEnergyPot", 0f); } set { PlayerUtils.Save("CommonDefine_PlantingTreeEnergyPot", value); } }
    public static int PlantingTreeLevel { get { return I("PlantingTreeLevel"); } set { I("PlantingTreeLevel", value); } }
    /// <summary>
    /// Bools are kept as ints: a stored 1 reads as true and any other value as false, and setting
    /// writes 1 or 0.
    /// </summary>
    public static bool PlantingTreeGuide { get { return I("PlantingTreeGuide") == 1; } set { I("PlantingTreeGuide", value ? 1 : 0); } }
    public static int VisitFriendTime { get { return I("VisitFriendTime"); } set { I("VisitFriendTime", value); } }
    /// <summary>
    /// Kept as a string that reads as "0" when unset, unlike the int-backed values beside it.
    /// </summary>
    public static string LastVisitFriendTime { get { return PlayerUtils.GetString("CommonDefine_LastVisitFriendTime", "0"); } set { PlayerUtils.Save("CommonDefine_LastVisitFriendTime", value); } }
    public static bool IsVisitFriend { get { return I("IsVisitFriend") == 1; } set { I("IsVisitFriend", value ? 1 : 0); } }
    public static int MaxPlantingTreeItemOneDay { get { return I("MaxPlantingTreeItemOneDay"); } set { I("MaxPlantingTreeItemOneDay", value); } }
    public static int CurrentUnlockRoleCount { get { return I("CurrentUnlockRoleCount"); } set { I("CurrentUnlockRoleCount", value); } }
    public static int CurrentResurrectionGiftCount { get { return I("CurrentResurrectionGiftCount"); } set { I("CurrentResurrectionGiftCount", value); } }
    public static int LotteryCount { get { return I("LotteryCount"); } set { I("LotteryCount", value); } }
    /// <summary>
    /// Despite the Count in its name, this is a bool flag stored as 1 or 0 like the others.
    /// </summary>
    public static bool ClickThirtyDiamondsCount { get { return I("ClickThirtyDiamondsCount") == 1; } set { I("ClickThirtyDiamondsCount", value ? 1 : 0); } }
    public static int EnterRoleUICount { get { return I("EnterRoleUICount"); } set { I("EnterRoleUICount", value); } }
}
