/// <summary>
/// Pushes a time package (role 120, then wing 121) not yet bought when a screen opens, with the
/// chance in percent given by the server value "PackagePushRate" (none without it).
/// </summary>
public static class PackagePushManage
{
    public static void Show(TypePos pos)
    {
        if (UnityEngine.Random.Range(0, 100) >= ServerData.GetIntParam("PackagePushRate", 0)) return;
        AldeniaManager.instance.logSender.SendPageLog(false, pos.ToString(), "礼包推送");
        if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_ROLE_TIME_PACKAGE).isGet())
        {
            UIPackageRole.Show(PayPosCustom.ChangePK);
        }
        else if (!GameHelper.getDataByItemID(PackageManager.instance, ItemIDCustom.ITEM_ID_WING_TIME_PACKAGE).isGet())
        {
            UIPackageWing.Show(PayPosCustom.ChangePK);
        }
    }
}
