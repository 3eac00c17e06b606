/*
 * Drives the ship selection panel: a 1-based index picks a ship config, and each refresh redraws
 * its model, pay button, two property lines and the page marker. Swipes or arrow clicks cycle the
 * index with wrap-around. Owned ships open the upgrade panel or start a game, and unowned ones go
 * to payment. Item upgrade events for ship items redraw the panel while it is enabled, and a
 * first-visit description is shown until dismissed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class UIShip : MonoBehaviour
{
    static UIShip s_instance;
    public static UIShip instance { get { return s_instance; } }
    const string c_name = "UIShip";
    int m_index;
    public UIModelHelper m_model;

    public ButtonPayConfig m_buttonUnlock;
    public string m_stringUnlock;
    public string m_stringUpgrade;
    public string m_stringUpgradeMax;

    public List<Text> m_listProperty;
    public UIPositionPoint m_positionPoint;

    public GameObject m_objectDescription;
    public GameObject m_objectIconDescirption;
    public GameObject m_objectIconShip;

    const string c_key = "is_ship_first_time_open";

    public float m_intervalIcon;

    public int m_coinCost;

    /// <summary>
    /// Looked up anew on each access, so it always follows m_index.
    /// </summary>
    ShipConfig m_shipConfig { get { return ShipManager.instance.getShipConfigByIndex(m_index); } }

    #region 初始化
    public void Awake()
    {
        s_instance = this;

        // Touch gestures are mapped to the same handlers as the previous and next buttons.
        GameHelper.addTouchListener(this, OnClickPreviousShip, OnClickNextShip);
    }

    public static void Show()
    {
        int depth = UIManager.instance.GetTopPanelZ();
        GameHelper.ShowPanelPoor(UIManager.instance, c_name, depth + 1);
        // Relies on Awake having set s_instance once the panel is shown.
        s_instance.init();
    }

    void init()
    {
        var item = ShipManager.instance.getShipConfigByItemID(ShipManager.instance.getCurrentShip());
        m_index = item.index;

        // The saved flag stays 0 until OnClickKnow stores 1, so the description opens on every
        // visit until acknowledged.
        if (PlayerUtils.GetInt(c_key,0) == 0)
        {
            OnClickDescription();
        }
        else
        {
            m_objectDescription.SetActive(false);
            m_objectIconShip.SetActive(true);
        }
        Refresh();

    }

    public void OnClickDescription()
    {
        m_objectDescription.SetActive(true);
        m_objectIconShip.SetActive(false);
    }
    public void OnClickKnow()
    {
        PlayerUtils.Save(c_key, 1);
        m_objectDescription.SetActive(false);
        m_objectIconShip.SetActive(true);
        // With From, the ship icon tweens from the description icon's position back to its own
        // over m_intervalIcon seconds.
        m_objectIconShip.transform.DOMove(m_objectIconDescirption.transform.position, m_intervalIcon).From();
    }
    #endregion

    #region run

    void Refresh()
    {
        RefreshModel();
        RefreshButton();
        RefreshUpgrade();
        RefreshNode();
    }

    void RefreshNode()
    {
        // The point widget takes a 0-based position.
        m_positionPoint.init(m_index - 1, ShipManager.instance.getShipCount());
    }
    /// <summary>
    /// 刷新属性
    /// </summary>
    void RefreshUpgrade()
    {
        // Unowned ships show the properties of their minimum level; entries 0 and 1 fill the two
        // text lines.
        AdditionItem aI = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyDataByLevel(m_shipConfig.isGet() ? m_shipConfig.Iitem.Level : m_shipConfig.getMinLevel(), 0));
        m_listProperty[0].text = aI.desc;
        aI = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyDataByLevel(m_shipConfig.isGet() ? m_shipConfig.Iitem.Level : m_shipConfig.getMinLevel(), 1));
        m_listProperty[1].text = aI.desc;
    }

    void RefreshModel()
    {
        m_model.init(m_shipConfig.Iitem, false, false);
    }

    void RefreshButton()
    {
        if (m_shipConfig.isGet())
        {
            // An owned ship gets an upgrade button with no pay ID, enabled while below max level,
            // and given the remaining levels as its count.
            m_buttonUnlock.init(null, () =>
            {
                return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
            }, m_stringUpgrade, m_stringUpgradeMax, TypeButtonPay.Icon, m_shipConfig.getMaxLevel() - m_shipConfig.Iitem.Level);
        }
        else
        {
            // Unowned ships get the unlock pay ID, always enabled, in text style.
            m_buttonUnlock.init(m_shipConfig.getPayConfigIDUnlock(), () =>
            {
                return true;
            }, m_stringUnlock, null, TypeButtonPay.Text, 0);
        }
    }


    #endregion

    #region event
    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevelEvent);
    }

  

    public void OnDisable()
    {
        // Removing the listener on disable keeps a hidden panel from refreshing on upgrade events.
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevelEvent);
    }

    void onLevelEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        Item item = ItemManager.instance.GetItem(e.itemId);
        // Only items tagged ship trigger a redraw.
        switch (item.tag)
        {
            case "ship":
                Refresh();
                break;
        }
    }

    #endregion

    #region click

    public void OnClose()
    {
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }

    /// <summary>
    /// 解锁升级
    /// </summary>
    public void OnClickUnlockUpgrade()
    {
        DortanorLog.Log("OnClickUnlockUpgrade");

        if (m_shipConfig.isGet())
        {
            // Opens the upgrade panel 1000 above the current top panel's depth.
            UIShipUpgrade.Show(m_shipConfig, 1000);
        }
        else
        {
            GameHelper.dealPay(m_shipConfig, DealReason.Unlock,PayPosCustom.ShipUnLock);
        }
    }

    public void OnClickPreviousShip()
    {
        // Wraps around: with 5 ships, previous from 1 goes to 5, and next from 5 goes to 1.
        if (m_index > 1)
        {
            m_index--;
        }
        else
        {
            m_index = ShipManager.instance.getShipCount();
        }
        Refresh();
    }

    public void OnClickNextShip()
    {
        if (m_index < ShipManager.instance.getShipCount())
        {
            m_index++;
        }
        else
        {
            m_index = 1;
        }
        Refresh();
    }

    void callback_startGame()
    {
        setVal();
        hideAllPanel();

        ModelLevelUIController.ModelLevelImpl.EndEndless();
    }

    public void OnClickStarGame()
    {
        if (m_shipConfig.isGet())
        {
            if (MainUI.instance)
            {
                // When the main UI exists, starting waits for its role check to run the callback.
                MainUI.instance.checkRoleAvailable(callback_startGame);
            }
            else
            {
                callback_startGame();

            }
        }
        else
        {
            // Unowned ships ask to buy first; callback_ship handles the answer.
            UIUniversalView.Show("提 示", "是否购买当前船只", m_shipConfig.Iitem.spriteName, "是", "否", callback_ship, false, false, false, 1000);
        }
    }

    void callback_ship(int type)
    {
        if (type == (int)UIUniversalView.Result.yes)
        {
            GameHelper.dealPay(m_shipConfig, DealReason.Unlock,PayPosCustom.ShipUnLock, (iO) =>
            {
                // The prompt closes only after a successful payment; on failure it stays open.
                if (iO)
                {
                    UIUniversalView.Hide();
                }
            });
        }
        else
        {
            UIUniversalView.Hide();
        }
    }

    void setVal()
    {
        // Charges at most the coins held: with m_coinCost 100 and 60 coins, 60 become the start
        // coins and 60 are used.
        ShipManager.instance.setStartCoins(Mathf.Min(m_coinCost,ItemManager.instance.GetItem(ItemID.coin).Count));
        LogSender.SaveIntentPayInfo(PayReason.Buy, (int)ItemID.coin, -1, -1, PayPos.LoadingReplayShip, "");
        ItemManager.instance.UseItem(ItemID.coin, Mathf.Min(m_coinCost,ItemManager.instance.GetItem(ItemID.coin).Count));
        ShipManager.instance.setCurrentShipByItemID(m_shipConfig.itemID);
        GameDataManager.setVal(G_DataType.SelectedRoleID, 4);
        // Game data is saved after the ship and role values are written.
        DataController.instance.SaveGameData(false);
    }

    void hideAllPanel()
    {
        UIModelShow.Hide();
        GameHelper.HidePanelPoor(UIManager.instance, c_name, false);
    }
    /// <summary>
    /// 点击钓鱼
    /// </summary>
    public void OnClickFish()
    {
        DortanorLog.Log("OnClickFish");
        UIFish.Show();
    }
    /// <summary>
    /// 点击礼包
    /// </summary>
    public void OnClickOpenUrl()
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("giftReward","normal");
    }

    #endregion

}
