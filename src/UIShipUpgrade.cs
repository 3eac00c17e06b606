/*
 * Shows a ship's upgrade panel: four current-level property lines, next-level lines unless maxed,
 * and upgrade, quick-upgrade and unlock pay buttons. Show places the panel and passes the config
 * to init, which stores it and the close callback before the first refresh. Upgrades paid in coins
 * are handled here, buying coins from the store when short and retrying; quick upgrades go through
 * the shared payment helper. Upgrade events for this ship's item redraw the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIShipUpgrade : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Show works only once the panel object has woken.
    /// </summary>
    static UIShipUpgrade instance;


    const string c_name = "UIShipUpgrade";
    ShipConfig m_shipConfig;

    public List<Text> m_listTextProperty;

    public ButtonPayConfig m_buttonUnlock;
    public string m_stringUnlockMax;


    public ButtonPayConfig m_buttonUpgrade;
    public string m_stringUpgrade;
    public string m_stringUpgradeMax;

    public ButtonPayConfig m_buttonQuickUpgrade;
    public string m_stringQuickUpgrade;
    public string m_stringQuickUpgradeMax;

    CallBack_Void m_callback;

    public void Awake()
    {
        instance = this;
    }

    public static void Show(ShipConfig config, int depth = -1, CallBack_Void callback = null)
    {
        // The default depth -1 puts the panel at z 0; any other value is added to the current top
        // panel's z.
        if (depth == -1)
        {
            GameHelper.ShowPanelPoor(UIManager.instance, c_name, 0);
        }
        else
        {
            GameHelper.ShowPanelPoor(UIManager.instance, c_name, UIManager.instance.GetTopPanelZ() + depth);
        }

        instance.init(config, callback);
    }

    private void init(ShipConfig config, CallBack_Void callback)
    {
        m_shipConfig = config;
        m_callback = callback;
        Refresh();
    }

    void Refresh()
    {
        RefreshButton();
        RefreshProperty();
    }

    void RefreshProperty()
    {

        // The first four Text entries always hold current-level properties 0 to 3, so the list
        // needs at least four.
        for (int i = 0; i < 4; i++)
        {
            string[] listString = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyDataByLevel(GameHelper.getLevel(m_shipConfig), i)).descList;
            // A single description part is shown as is; otherwise the first two parts are joined
            // with a colon.
            if (listString.Length == 1)
            {
                m_listTextProperty[i].text = listString[0];
            }
            else
            {
                m_listTextProperty[i].text = listString[0] + ":" + listString[1];
            }
        }

        if (GameHelper.isMaxLevel(m_shipConfig))
        {
            // At max level the next-level lines are hidden and m_objectMax is shown in their
            // place.
            for (int i = 4; i < m_listTextProperty.Count; i++)
            {
                m_listTextProperty[i].gameObject.SetActive(false);
            }
            m_objectMax.SetActive(true);
        }
        else
        {
            for (int i = 4; i < m_listTextProperty.Count; i++)
            {
                m_listTextProperty[i].gameObject.SetActive(true);
                // Text i from index 4 onward shows property i-4 for the level after the current
                // one.
                string[] listString = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyDataByLevel(GameHelper.getLevel(m_shipConfig) + 1, i - 4)).descList;
                if (listString.Length == 1)
                {
                    m_listTextProperty[i].text = listString[0];
                }
                else
                {
                    m_listTextProperty[i].text = listString[0] + ":" + listString[1];
                }
            }
            m_objectMax.SetActive(false);

        }

    }

    void RefreshButton()
    {
        // Remaining levels, max minus current, are passed as the upgrade button's count.
        m_buttonUpgrade.init(m_shipConfig.getPayConfigIDUpgradeByLevel( GameHelper.getLevel(m_shipConfig)), () =>
        {
            return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
        }, m_stringUpgrade, m_stringUpgradeMax, TypeButtonPay.Icon_Text, m_shipConfig.getMaxLevel() - m_shipConfig.Iitem.Level);

        m_buttonQuickUpgrade.init(m_shipConfig.getPayConfigIDQuickUpgrade(), () =>
        {
            return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
        }, m_stringQuickUpgrade, m_stringQuickUpgradeMax, TypeButtonPay.Text, 0);

        // The unlock button has no pay ID or normal label, so it only carries the max-level text.
        m_buttonUnlock.init(null, () =>
        {
            return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
        }, null, m_stringUnlockMax, TypeButtonPay.Text, 0);
    }

    #region
    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);

    }
    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }
    public void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;

        // Events for other items are ignored.
        if ((int)e.itemId == m_shipConfig.itemID)
        {
            Refresh();
        }
    }

    #endregion
    #region 点击


    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
        // The callback runs once and is cleared so a later close does not repeat it.
        if (m_callback != null)
        {
            m_callback();
            m_callback = null;
        }
    }

    public void OnClickUpgrade()
    {
        // Acts only on an owned ship below max level, and only when the price in coins is above
        // zero.
        if (m_shipConfig.isGet() && !GameHelper.isMaxLevel(m_shipConfig))
        {
            int b = GameDataManager.getVali(G_DataType.Coins);
            PayConfigItem pci = PayConfigManager.getPayConfig(m_shipConfig.getPayConfigIDUpgradeByLevel( GameHelper.getLevel(m_shipConfig)));

            if (pci.priceInCoin > 0)
            {
                if (b >= pci.priceInCoin)
                {
                    // Coins are taken from the game data; the coin item is then added and used by
                    // the same amount, leaving its count unchanged, and the ship moves up one
                    // level.
                    GameDataManager.addVal(G_DataType.Coins, -pci.priceInCoin);
                    LogSender.SaveIntentPayInfo(PayReason.Upgrade,m_shipConfig.Iitem.itemId, GameHelper.getLevel(m_shipConfig) + 1,(int)PayPosCustom.ShipLevelUp,PayPos.ShipLevelUp,"");
                    ItemManager.instance.AddItem(ItemID.coin, pci.priceInCoin);
                    ItemManager.instance.UseItem(ItemID.coin, pci.priceInCoin);
                    m_shipConfig.dealSuccess(DealReason.Upgrade, GameHelper.getLevel(m_shipConfig) + 1);
                }
                else
                {
                    // Short on coins, the player is offered a store item tied to priceInLess.
                    StoreItemModel iM = StoreManager.instance.getStoreItemByItemIDCount(2, pci.priceInLess);
                    UIUniversalView.Show("提 示", "是否花费" + iM.price + "购买" + iM.desc, iM.iconConfirm, "购 买",null, type =>
                    {
                        if (type == (int)UIUniversalView.Result.yes)
                        {
                            LogSender.SaveIntentPayInfo(PayReason.Upgrade,m_shipConfig.Iitem.itemId, GameHelper.getLevel(m_shipConfig) + 1, (int)PayPosCustom.ShipLevelUp, PayPos.ShipLevelUp, "");
                             PaymentManager.instance.StartBuyItem(100, (int)ItemID.coin, pci.priceInLess, (param0, param1, param2) =>
                             {
                                 if (param0)
                                 {
                                     // After purchase every coin item held moves into the
                                     // game-data coin balance, and the upgrade is retried with the
                                     // new balance.
                                     int count = ItemManager.instance.GetItem((int)ItemID.coin).Count;
                                     ItemManager.instance.UseItemWithoutLog((int)ItemID.coin, count);
                                     GameDataManager.addVal(G_DataType.Coins, count);
                                     UIUniversalView.Hide();
                                     OnClickUpgrade();


                                 }
                             });
                        }
                        else
                        {
                            UIUniversalView.Hide();
                        }
                    });
                }

            }
        }
    }

    void OnPayResult(bool result, int param1, int param2)
    {
        if (result)
        {
            Item item = ItemManager.instance.GetItem(ItemID.coin);
            int count = item.Count;
            //使用
            if (ItemManager.instance.UseItemWithoutLog(item.itemId, count))
            {
                GameDataManager.addVal(G_DataType.Coins, count);
                OnClickUpgrade();
            }
        }
    }

    public void OnClickQuickUpgrade()
    {
        if (m_shipConfig.isGet() && m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel())
        {
            // Quick upgrade goes through GameHelper.dealPay instead of the coin flow.
            GameHelper.dealPay(m_shipConfig, DealReason.QuickUpgrade, PayPosCustom.ShipLevelUpQuick);

        }

    }

    #endregion

    [ContextMenu("test")]
    public void test()
    {
        // Context-menu helper that opens the panel for a fixed ship item without Show.
        init(GameHelper.getDataByItemID(ShipManager.instance, 1300) as ShipConfig, null);
    }

    /// <summary>
    /// Must be assigned, since RefreshProperty toggles it on every refresh.
    /// </summary>
    public GameObject m_objectMax;
}
