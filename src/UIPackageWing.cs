/*
 * Opens the wing gift package panel, package 121, and sets its button text to match the purchase
 * state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI佣金礼包Wing
/// </summary>
public class UIPackageWing : UIPackageBasic
{
    public static UIPackageWing instance;

    /// <summary>
    /// 按钮文字
    /// </summary>
    public Text BtnText;

    /// <summary>
    /// 佣金礼包combined
    /// </summary>
    public const string c_name = "UIPackageWing";

    /// <summary>
    /// 初始化单例
    /// </summary>
    public void Awake()
    {
        instance = this;

    }

    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="payPos"></param>
    /// <param name="callback"></param>
    public static void Show(PayPosCustom payPos, CallBack_Void_B callback = null)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.init(payPos, 121,UIPackageWing.c_name, callback, true,true);
        // Fetches data for the same package ID passed to init and casts it to PackageConfigUI, so
        // that entry must have that type.
        PackageConfigUI packageData = GameHelper.getDataByItemID(PackageManager.instance, 121) as PackageConfigUI;
        //显示礼包信息
        if (packageData.isGet())
        {
            // "已购买" ("purchased") takes priority over the other labels whenever the package has
            // already been obtained.
            instance.BtnText.text = "已购买";
        }
        else
        {
            //买过 时  切换按钮语言
            if (PaymentManager.instance.paymentSdk.IsSpecialUser)
            {
                instance.BtnText.text = "立即购买";
            }
            else
            {
                instance.BtnText.text = "超级觉醒";
            }
        }
        MusicManager.instance.PlayPackageWing();
    }
}
