using UnityEngine;
using UnityEngine.UI;

/// <summary>The customer-service panel: the service contact from remote config ("kefuTel").</summary>
public class KefuUI : MonoBehaviour
{
    public const string Name = "KefuPanel";
    public Text textTel;

    public static void Show()
    {
        GameObject panel = UIManager.instance.ShowPanel(Name, UIManager.instance.GetTopPanelZ() + 500);
        panel.GetComponent<KefuUI>().textTel.text = ServerData.GetStringParam("kefuTel", "");
    }

    public void OnClose()
    {
        MusicManager.instance.PlayBtnClick();
        UIManager.instance.HidePanel(Name, false);
    }
}
