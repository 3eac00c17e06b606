using UnityEngine;

/// <summary>
/// Holds the buy button references and registers itself as the static instance on Awake.
/// </summary>
public class GiftCMPayMonthlyUI : MonoBehaviour {
    public static int monthDayCount = 30;

    public static GiftCMPayMonthlyUI instance;

    public PayReceiveType myType = PayReceiveType.待购买;

    public UILabel textBuyBtn;

    public GameObject objBuyBtn;

    void Awake()
    {
        instance = this;
    }
}
