/// <summary>The time-limited pet pack (package 122), opened like the other UIPackage panels.</summary>
public class UIPackagePet : UIPackageBasic
{
    public static UIPackagePet instance;

    public const string c_name = "UIPackagePet";

    public void Awake()
    {
        instance = this;
    }

    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.init(payPos, 122, UIPackagePet.c_name, callback, true, true);
    }
}
