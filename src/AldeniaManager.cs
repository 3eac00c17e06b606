using CYLEFEN;
using ServerLib_JOY;
using ServerLib_LOG;
using ServerLib_PAY;
using ServerLib_SERVERDATA;
using UnityEngine;

/// <summary>
/// The boot's hand-over to the publisher's SDK: creates the ServerLib adapters of this channel (GP),
/// initialises the SDK and keeps the adapters that the game reaches through instance; billing goes to
/// PaymentManager.
/// </summary>
public class AldeniaManager : MonoBehaviour
{
    public static AldeniaManager instance;

    public int appId;
    public AldeniaSDK aldeniaSDK;
    public ILog logSender;
    public IAnaly analySender;

    void Awake()
    {
        instance = this;
        // The SDK answers sign-in and other platform calls by SendMessage to this object.
        GameObject listener = new GameObject(GMGSDK.MessageReceiver);
        listener.AddComponent<UIListenerSDKMessage>();
        DontDestroyOnLoad(listener);
        aldeniaSDK = new Joy_GP();
        logSender = new Log_GP();
        // doInitJoy reads instance.aldeniaSDK, so it runs once both are set.
        ((IJoy)aldeniaSDK).doInitJoy(appId);
        ServerData.Init(new ServerData_GP());
        analySender = new Analy_GP();
        analySender.Init();
    }

    void Start()
    {
        // PaymentManager sets its instance in its own Awake, which has run by now.
        if (PaymentManager.instance != null)
        {
            PaymentManager.instance.paymentSdk = new PAY_GP();
            PaymentManager.instance.paymentSdk.doInitPayment();
        }
    }
}
