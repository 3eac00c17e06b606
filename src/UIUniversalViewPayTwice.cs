/*
 * A pay confirmation popup, shown 1000 above the top panel, that fills its buy button from a given
 * ButtonPayConfig. It reports the choice through a bool callback: true on buy, false on close or
 * cancel. Neither path hides it, so callers use the static Hide.
 */
using UnityEngine;

public class UIUniversalViewPayTwice : IptvPanel
{
    private static UIUniversalViewPayTwice instance;

    public const string c_name = "UIUniversalViewPayTwice";

    private CallBack_Void_B m_callback;
    private ButtonPayConfig m_buttonInfo;

    public ButtonPayConfig m_buttonBuy;

    public void Awake()
    {
        instance = this;
    }


    public static void Show(ButtonPayConfig buttonConfig, CallBack_Void_B callback)
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + 1000);

        instance.init(buttonConfig, callback);
    }

    /// <summary>
    /// The callback and config are stored before Refresh, which reads the config.
    /// </summary>
    private void init(ButtonPayConfig buttonConfig, CallBack_Void_B callback)
    {
        m_callback = callback;
        m_buttonInfo = buttonConfig;
        Refresh();
    }

    void Refresh()
    {
        RefreshButton();
    }

    void RefreshButton()
    {
        m_buttonBuy.init(m_buttonInfo);
    }

    /// <summary>
    /// Reports false without hiding the panel; a null callback makes this a no-op.
    /// </summary>
    public void OnClose()
    {
        if (m_callback != null)
        {
            m_callback(false);
        }
    }
    public override void Cancel()
    {
        OnClose();
    }

    /// <summary>
    /// Reports true; hiding is left to the caller via Hide.
    /// </summary>
    public void OnClickBuy()
    {
        if (m_callback != null)
        {
            m_callback(true);
        }
    }

    public static void Hide()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name);
    }
}
