/// <summary>
/// The pay menus whose purchase MissionOrderCensor.RecordForCharge10 records ("menu_index_step") so that a
/// paid order that did not arrive can be made up; PayMenu_QuickUpgrade is the wing's one-key upgrade (menu 4).
/// </summary>
public enum MissionOrBattleCensor
{
    PayMenu_QuickUpgrade = 4,
}
