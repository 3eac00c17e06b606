using UnityEngine;

/// <summary>
/// The revive offer shown before the usual revive panel while its pack (charge 37) was never bought:
/// buying it revives the runner; closing it goes on to the usual death screens.
/// </summary>
public class ClickResurrectionUI : IptvPanel
{
    public static ClickResurrectionUI instance;
    private const int m_ChargeId = 37;

    void Awake()
    {
        instance = this;
    }

    public static void Show()
    {
        DataController.instance.newReeurrectionTimes++;
        GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.CLICKRESURRECTIONUI, UIManager.instance.GetTopPanelZ() + 500);
    }

    public void OnClickResurrection()
    {
        MusicManager.instance.PlayButtonClick();
        PaymentManager.instance.StartPayment(m_ChargeId, -1, OnPayResult);
    }

    private void OnPayResult(bool _result, int _param1, int _param2)
    {
        if (!_result) return;
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.CLICKRESURRECTIONUI);
        BearUIManager.getInstance().mInf.SurrectionPlayer();
    }

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.CLICKRESURRECTIONUI);
        PriviVelManager.getInstance().mInf.ShowDieUI(false);
    }

    public override void Cancel()
    {
        OnClose();
    }
}
