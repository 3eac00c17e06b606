/*
 * Shows the upgrade panel for one role item, with its current and maximum stats, the upgrade price
 * and the one-key upgrade price. Show opens the panel, stores the role ID and calls Refresh, which
 * reloads the item and role attributes and rebuilds the texts and button states. Button handlers
 * route an upgrade through a free grant, a diamond deduction, a dialog with a direct payment, or
 * GameHelper.dealPay. Upgrades are not applied to the UI directly. Instead, the panel listens for
 * ItemUpgradeEvent and refreshes itself when the event concerns the role it is showing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class RoleUpgradeUI : IptvPanel
{
    public static RoleUpgradeUI instance;
    public UINodeHelper cur_StarsNode;
    public UINodeHelper cur_BloodsNode;
    public Text cur_TextCoinAdd;
    public Text cur_TextPropTimeAdd;
    public Text cur_ShootProbability;
    public Text cur_PropText;

    public Text max_PropText;
    public Text max_ShhotText;
    public UINodeHelper max_StarsNode;
    public UINodeHelper max_BloodsNode;
    public Text max_TextCoinAdd;
    public Text max_TextPropTimeAdd;
    public GameObject objUpgradeBtn;
    public PayPriceHelper m_UpgradePrice;
    public GameObject objOneKeyBtn;
    public Text objOneKeyText;
    public PayPriceHelper m_OneKeyPrice;

    public Text textUpgradeBtn;
    public GameObject objMaxLevelBtn;

    private Item cur_RoleItem;
    private RoleAttr cur_RoleAttr;
    private int cur_RoleID;

    /// <summary>
    /// Both tables are indexed by level minus one, so levels must lie in 1–5. For example, level 3
    /// reads index 2.
    /// </summary>
    private string[] m_AddString = new string[] { "无", "无", "10%", "30%", "100%" };
    private string[] m_ShootAddtion = new string[] { "10%", "15%", "20%", "25%", "30%" };


    private void Awake()
    {
        instance = this;
        // The listener is paired with the removal in OnDestroy, so events stop reaching this panel
        // once it is destroyed.
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    private void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    private static Action CloseCallbackForPush;

    /// <summary>
    /// 显示该面板
    /// </summary>
    public static void Show(int _roleId, Action callback = null)
    {
        GameHelper.ShowPanelCustom(UIManager.instance, "currentUI/RoleUpgradeUI", UIManager.instance.GetTopPanelZ() + 500);
        // This depends on instance already being non-null, which means the panel's Awake must have
        // run by the time ShowPanelCustom returns.
        instance.cur_RoleID = _roleId;
        instance.Refresh();
        // The callback is stored after Refresh and is never cleared. It therefore fires on every
        // disable until a later Show replaces it, including with null.
        CloseCallbackForPush = callback;
    }

    private void OnDisable()
    {
        if (CloseCallbackForPush != null)
            CloseCallbackForPush();
    }

    #region Refresh Method
    private void RefreshData()
    {
        // The item supplies the current Level, and the attributes supply maxLevel and the pay
        // config IDs. Every later step in Refresh reads these two fields.
        cur_RoleItem = ItemManager.instance.GetItem(cur_RoleID);
        cur_RoleAttr = RoleManager.instance.GetRoleAttrsByItemID(cur_RoleID);
    }

    private void Refresh()
    {
        RefreshData();
        cur_StarsNode.RefreshNode(cur_RoleItem.Level);
        cur_BloodsNode.RefreshNode(cur_RoleItem.Level);
        cur_TextCoinAdd.text = m_AddString[cur_RoleItem.Level - 1];

        // Role IDs 112, 113 and 114 show the shooting rows and use m_ShootAddtion, while every
        // other role shows the prop rows and uses m_AddString. Both branches write to the same
        // pair of texts.
        if(cur_RoleID == 112 || cur_RoleID == 113 || cur_RoleID == 114)
        {
            cur_ShootProbability.gameObject.SetActive(true);
            max_ShhotText.gameObject.SetActive(true);
            cur_PropText.gameObject.SetActive(false);
            max_PropText.gameObject.SetActive(false);
            cur_TextPropTimeAdd.text = m_ShootAddtion[cur_RoleItem.Level - 1];
            max_TextPropTimeAdd.text = m_ShootAddtion[cur_RoleAttr.maxLevel - 1];
        }
        else
        {
            cur_PropText.gameObject.SetActive(true);
            max_PropText.gameObject.SetActive(true);
            max_ShhotText.gameObject.SetActive(false);
            cur_ShootProbability.gameObject.SetActive(false);
            cur_TextPropTimeAdd.text = m_AddString[cur_RoleItem.Level - 1];
            max_TextPropTimeAdd.text = m_AddString[cur_RoleAttr.maxLevel - 1];
        }



        max_StarsNode.RefreshNode(cur_RoleAttr.maxLevel);
        max_BloodsNode.RefreshNode(cur_RoleAttr.maxLevel);
        max_TextCoinAdd.text = m_AddString[cur_RoleAttr.maxLevel - 1];

        // Below max level, the upgrade and one-key buttons are shown. At max level, only the
        // max-level button remains and no prices are set.
        if (cur_RoleItem.Level < cur_RoleAttr.maxLevel)
        {
            objMaxLevelBtn.SetActive(false);
            objUpgradeBtn.SetActive(true);
            objOneKeyBtn.SetActive(true);
            if (DataController.instance.UseValidateUI())
                objOneKeyText.text = "购买一键满级";
            else
                objOneKeyText.text = "一键满级";
            // Item 100 at level 1 shows a price of 0. This matches OnClickUpgradeBtn, which grants
            // level 2 without payment in that case.
            if (cur_RoleItem.itemId == 100 && cur_RoleItem.Level == 1)
            {
                m_UpgradePrice.gameObject.SetActive(true);
                m_UpgradePrice.SetPrice(0, true);
            }
            else
            {
                m_UpgradePrice.gameObject.SetActive(true);
                m_UpgradePrice.SetPrice(cur_RoleAttr.getPayConfigIDUpgradeByLevel(cur_RoleItem.Level), true);
            }
            m_OneKeyPrice.SetPrice(cur_RoleAttr.onekeyUpgradePayId, true);

            // For levels 2–4, the label comes from the charge item tagged "upgrade". The code
            // looks for the content entry with this item ID and nums equal to the next level; for
            // example, level 3 looks for nums 4. If a charge item exists but no entry matches, the
            // label is left unchanged.
            if (cur_RoleItem.Level == 2 || cur_RoleItem.Level == 3 || cur_RoleItem.Level == 4)
            {
                ChargeItem chargeItem = PaymentManager.instance.FindChargeItemByTag("upgrade");
                if (chargeItem != null)
                {
                    int count = chargeItem.content.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (chargeItem.content[i].itemId == cur_RoleItem.itemId && chargeItem.content[i].nums == cur_RoleItem.Level + 1)
                        {
                            chargeConfig config = PaymentManager.instance.getChargeItem(chargeItem.content[i].chargeId);
                            // When UseValidateUI is true, a purchase prefix is added to the
                            // configured description, in the same way as the one-key label above.
                            if (DataController.instance.UseValidateUI())
                                textUpgradeBtn.text = "购买" + config.desc;
                            else
                                textUpgradeBtn.text = config.desc;

                            return;
                        }
                    }
                }
                else
                    textUpgradeBtn.text = "升级";
            }
            else
                textUpgradeBtn.text = "升级";
        }
        else
        {
            objMaxLevelBtn.SetActive(true);
            objUpgradeBtn.SetActive(false);
            objOneKeyBtn.SetActive(false);
        }
    }
    #endregion

    #region Button

    public void OnClose()
    {
        MusicManager.instance.PlayButtonClick();
        GameHelper.HidePanelCustom(UIManager.instance, "currentUI/RoleUpgradeUI", true);
        if (ResurrectionUI.instance != null)
        {
            ResurrectionUI.instance.ShowGuideContinueFinger();
        }
    }

    public void OnClickUpgradeBtn()
    {
        MusicManager.instance.PlayButtonClick();

        AldeniaManager.instance.logSender.SendPageLog(false, "人物升级界面", "升级按钮", "");

        // The intended payment is recorded with the target level (Level + 1) before any of the
        // branches below run.
        LogSender.SaveIntentPayInfo(PayReason.Upgrade, cur_RoleItem.itemId, cur_RoleItem.Level + 1, -1, PayPos.Upgrade, "");

        // This free path calls dealSuccess directly. The later refresh then depends on
        // ItemUpgradeEvent being raised for this item.
        if (cur_RoleItem.itemId == 100 && cur_RoleItem.Level == 1)
        {
            cur_RoleAttr.dealSuccess(DealReason.Upgrade, 2);
        }
        else
        {
            // iOS always goes through dealPay. The diamond path below is used only on other
            // platforms, and only at levels 3 and 4.
            if (DataController.IsIos)
            {
                GameHelper.dealPay(cur_RoleAttr, DealReason.Upgrade, PayPosCustom.Upgrade, null, -1);
            }
            else
            {
                if (cur_RoleItem.Level == 3 || cur_RoleItem.Level == 4)
                {
                    PayConfigItem payInfo_upgrade = PayConfigManager.getPayConfig(cur_RoleAttr.getPayConfigIDUpgradeByLevel(cur_RoleItem.Level));
                    // The attributes are copied to a local so the payment callbacks upgrade the
                    // role that was on screen when the button was pressed.
                    RoleAttr payRoleAttr = cur_RoleAttr;
                    // The count of item 1 is compared with the diamond price of the current
                    // level's upgrade config. When it is short, a dialog offers a direct payment
                    // instead.
                    if (ItemManager.instance.GetItem(1).Count < payInfo_upgrade.priceInDiamond)
                    {
                        if (cur_RoleItem.Level == 3)
                        {
                            GameHelper.ShowDialogPanel(UIManager.instance, "钻石不足，是否花费5元购买\n升级人物到4级（新）", (bool _result) =>
                            {
                                if (_result)
                                {
                                    // The role and level paid for are granted, whatever the panel
                                    // shows when payment succeeds.
                                    PaymentManager.instance.StartPayment(24, -1, (bool result, int param1, int prama2) =>
                                    {
                                        if (result)
                                        {
                                            payRoleAttr.dealSuccess(DealReason.Upgrade, 4);
                                        }
                                    });
                                }
                            });
                        }
                        else if (cur_RoleItem.Level == 4)
                        {
                            GameHelper.ShowDialogPanel(UIManager.instance, "钻石不足，是否花费8元购买\n升级人物到5级（新）", (bool _result) =>
                            {
                                if (_result)
                                {
                                    // Payment 25 is the level 4 counterpart of payment 24 above,
                                    // and on success it grants level 5.
                                    PaymentManager.instance.StartPayment(25, -1, (bool result, int param1, int prama2) =>
                                    {
                                        if (result)
                                        {
                                            payRoleAttr.dealSuccess(DealReason.Upgrade, 5);
                                        }
                                    });
                                }
                            });
                        }
                        else
                        {
                            Debug.LogError("wrong");
                        }
                    }
                    else
                    {
                        // When there are enough diamonds, the price is deducted by adding a
                        // negative amount to item 1, and then the next level is granted.
                        ItemManager.instance.AddItem(1, -payInfo_upgrade.priceInDiamond);
                        cur_RoleAttr.dealSuccess(DealReason.Upgrade, cur_RoleItem.Level + 1);
                    }
                }
                else
                {
                    GameHelper.dealPay(cur_RoleAttr, DealReason.Upgrade, PayPosCustom.Upgrade, null, -1);
                }
            }
        }
    }

    public void OnClickOneKeyBtn()
    {
        MusicManager.instance.PlayButtonClick();
        AldeniaManager.instance.logSender.SendPageLog(false, "人物升级界面", "一键满级按钮", "");
        // The one-key upgrade always goes through dealPay, whatever the platform or level.
        GameHelper.dealPay(cur_RoleAttr, DealReason.Upgrade_OneKey, PayPosCustom.Upgrade, null, -1);
    }
    #endregion

    private void OnItemUpgradeEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent e = (ItemUpgradeEvent)evt;
        // Events for other item IDs are ignored. The cast assumes that every event sent under this
        // name is an ItemUpgradeEvent.
        if ((int)e.itemId == cur_RoleItem.itemId)
        {
            Refresh();
        }
    }
}
