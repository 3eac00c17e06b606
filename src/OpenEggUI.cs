/*
 * Show opens the panel through UIManager, then stores the caller's source and parameters on the
 * static instance, so the panel's Awake must already have run. Each click goes through
 * GameHelper.dealPay, with OnDrawn as the callback. OnDrawn plays the draw effect and credits
 * coins or fragments. When canContinue then reports OnlyFrgmt, it consumes fragmentCount fragments
 * and shows the prize model. Refresh keeps the counter text in step after every change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The draw screen ("open the egg"): one draw or ten, paid in diamonds. A draw yields fragments of the
/// prize (coins in the plain draw); once the player holds enough fragments (canContinue answers
/// OnlyFrgmt) they are spent for the prize, OnResult(true) grants it and its model is shown.
/// </summary>
public class OpenEggUI : IptvPanel
{
    public const string Name = "OpenEggUI";
    public const int OneDrawPayId = 531;
    public const int TenDrawPayId = 532;
    /// <summary>
    /// Coins granted per draw in the plain draw, so ten draws give 1000.
    /// </summary>
    public const int CoinsPerDraw = 100;
    public static OpenEggUI instance;

    public Text textFragment;
    public Text textResult;
    public Transform m_modelContainer;

    /// <summary>
    /// Supplies the draw effects, the prize model and the shop.
    /// </summary>
    OpenEggInf mInf = new OpenEggInfImpl();
    OpenEggFrom m_from;
    OpenEggParam m_param;
    bool m_changeUI;
    GameObject m_model;

    void Awake()
    {
        instance = this;
    }

    public static void Show(OpenEggFrom from, OpenEggParam param, int z, bool changeUI)
    {
        UIManager.instance.ShowPanel(Name, z);
        instance.m_from = from;
        instance.m_param = param;
        instance.m_changeUI = changeUI;
        instance.textResult.text = "";
        instance.Refresh();
    }

    /// <summary>
    /// Both ids must be positive; for example an itemId of 0 turns the screen into the plain coin
    /// draw.
    /// </summary>
    bool HasPrize { get { return m_param.itemId > 0 && m_param.fragmentId > 0; } }

    void Refresh()
    {
        // Shows fragments held against fragments needed, such as "3/10", or the coin total when
        // there is no prize.
        textFragment.text = HasPrize
            ? ItemManager.instance.GetItem(m_param.fragmentId).Count + "/" + m_param.fragmentCount
            : ItemManager.instance.GetItem((int)ItemID.Coin).Count.ToString();
    }

    public void OnClickOne() { Draw(1, OneDrawPayId); }
    public void OnClickTen() { Draw(10, TenDrawPayId); }

    void Draw(int times, int payConfigId)
    {
        // A HaveBoth status blocks the draw before any payment is asked for.
        if (m_param.canContinue != null && m_param.canContinue() == (int)OpenEggParam.OpenEggStatus.HaveBoth)
        {
            UIManager.instance.showAlertTip("已经拥有，无需再抽");
            return;
        }
        // The prize id, or ItemID.Coin, goes to dealPay along with the draw count. Crediting
        // happens only in OnDrawn, handed over here as the callback.
        GameHelper.dealPay(payConfigId, 1, HasPrize ? m_param.itemId : (int)ItemID.Coin, times, PayReason.LotteryDraw, PayPosCustom.NULL, () => OnDrawn(times));
    }

    void OnDrawn(int times)
    {
        // One draw plays the single effect; ten draws play the larger one.
        if (times == 1) mInf.PlayOneShot(); else mInf.PlaySuper();
        if (!HasPrize)
        {
            // For example, times 10 adds 1000 coins.
            ItemManager.instance.AddItem((int)ItemID.Coin, CoinsPerDraw * times);
            textResult.text = "获得金币x" + CoinsPerDraw * times;
            Refresh();
            return;
        }
        // One fragment is added per draw.
        ItemManager.instance.AddItem(m_param.fragmentId, times);
        textResult.text = "获得" + ItemManager.instance.GetItem(m_param.fragmentId).name + "x" + times;
        // canContinue is asked after the fragments are added, so the draw that fills the count
        // triggers the exchange. For example, with fragmentCount 10, holding 9 and drawing once
        // gives 10; if OnlyFrgmt comes back, those 10 are spent.
        if (m_param.canContinue != null && m_param.canContinue() == (int)OpenEggParam.OpenEggStatus.OnlyFrgmt)
        {
            ItemManager.instance.UseItem(m_param.fragmentId, m_param.fragmentCount);
            if (m_param.OnResult != null) m_param.OnResult(true);
            textResult.text = "恭喜获得" + ItemManager.instance.GetItem(m_param.itemId).name;
            ShowModel();
            // Closing here still lets Refresh below run on the hidden panel.
            if (m_param.isOnlyOnce) OnClose();
        }
        Refresh();
    }

    void ShowModel()
    {
        // Maps the draw source to the model kind to display; any other source shows no model.
        OpenEggFrom info;
        switch (m_from)
        {
            case OpenEggFrom.Equip: info = OpenEggFrom.EquipmentInfo; break;
            case OpenEggFrom.Weapon: info = OpenEggFrom.WeaponInfo; break;
            case OpenEggFrom.Pet: info = OpenEggFrom.PetInfo; break;
            case OpenEggFrom.PlayerWeapon: info = OpenEggFrom.WeaponEquipInfo; break;
            default: return;
        }
        // The previous model is destroyed first, so at most one is shown.
        if (m_model != null) Destroy(m_model);
        m_model = mInf.GetShowModel(info, m_param.itemId, m_modelContainer);
    }

    public void OnClickShop()
    {
        mInf.ShowShop();
    }

    public void OnClose()
    {
        // Destroys the model before hiding, so nothing is left under the hidden panel.
        if (m_model != null) Destroy(m_model);
        UIManager.instance.HidePanel(Name);
    }

    public override void Cancel()
    {
        // The IptvPanel cancel path closes the panel exactly as the close button does.
        OnClose();
    }
}
