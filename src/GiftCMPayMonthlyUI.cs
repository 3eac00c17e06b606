using UnityEngine;

/// <summary>
/// Holds the buy button references and registers itself as the static instance on Awake.
/// </summary>
public class GiftCMPayMonthlyUI : MonoBehaviour {
    public const string Name = "GiftCMPayMonthlyPanel";
    public static int monthDayCount = 30;

    public static GiftCMPayMonthlyUI instance;

    public PayReceiveType myType = PayReceiveType.待购买;

    public UILabel textBuyBtn;

    public GameObject objBuyBtn;

    void Awake()
    {
        instance = this;
    }

    /// <summary>Once, on the first start after an update (DataConvert): no saved value of this version
    /// names an older month gift's data, so there is nothing to carry over.</summary>
    public static void MonthGiftDataConvert()
    {
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 1000);
        instance.textBuyBtn.text = instance.myType == PayReceiveType.待购买 ? "购买" : "领取";
        instance.objBuyBtn.SetActive(instance.myType != PayReceiveType.已领取);
    }
}
