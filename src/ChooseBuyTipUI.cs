/*
 * A purchase dialog with two options. Show opens the panel above the current top panel, stores the
 * ChooseBuyData, and fills the description and both counts as "x" plus the number. Each button
 * passes its option's pay config id and count to Buy, which plays a click and starts the payment.
 * Items are granted and the panel closed only when the payment callback runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Offers the two packs of a ChooseBuyData; the one chosen is paid and its count granted.</summary>
public class ChooseBuyTipUI : IptvPanel
{
    public static ChooseBuyTipUI instance;
    public Text textDescribe;
    public Text textCheapCount;
    public Text textExpensiveCount;
    private ChooseBuyData m_Data;

    void Awake()
    {
        instance = this;
    }

    public static void Show(ChooseBuyData data)
    {
        // Placing the dialog 500 above the top panel keeps it in front of whatever is already
        // showing.
        GameHelper.ShowPanelCustom(UIManager.instance, UIPanelNames.CHOOSEBUYTIPUI, UIManager.instance.GetTopPanelZ() + 500);
        instance.m_Data = data;
        instance.textDescribe.text = data.describe;
        instance.textCheapCount.text = "x" + data.cheapCount;
        instance.textExpensiveCount.text = "x" + data.expensiveCount;
    }

    private void Buy(int payConfigId, int count)
    {
        MusicManager.instance.PlayButtonClick();
        // The data is copied to a local, so the callback grants the item of the data shown at
        // click time, even if Show replaces m_Data before payment completes.
        ChooseBuyData data = m_Data;
        GameHelper.dealPay(payConfigId, 1, data.itemId, 0, PayReason.Buy, PayPosCustom.NULL, () =>
        {
            ItemManager.instance.AddItem(data.itemId, count);
            OnClose();
        });
    }

    public void OnClickCheap() { Buy(m_Data.cheapPayConfigId, m_Data.cheapCount); }
    public void OnClickExpensive() { Buy(m_Data.expensivePayConfigId, m_Data.expensiveCount); }

    public void OnClose()
    {
        GameHelper.HidePanelCustom(UIManager.instance, UIPanelNames.CHOOSEBUYTIPUI, false);
    }
}
