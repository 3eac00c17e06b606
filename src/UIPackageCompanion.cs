/// <summary>The time-limited companion pack (package 123), opened like the other UIPackage panels.</summary>
public class UIPackageCompanion : UIPackageBasic
{
    public static UIPackageCompanion instance;

    public const string c_name = "UIPackageCompanion";

    public void Awake()
    {
        instance = this;
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.init(payPos, 123, UIPackageCompanion.c_name, callback, true, true);
    }
}
