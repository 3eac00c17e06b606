/*
 * Chest-picking panel. initPage loads one reward per chest from EndlessManager and closes every
 * chest. A click shows that chest's reward in a tip panel, whose callback reveals the chests and
 * offers a buy-all purchase. Chest 7 has its own path: with no VIP level it offers a gift
 * purchase, otherwise its tip opens only chest 7. closeFlag blocks closing until the chests have
 * been revealed, and buyResult grants the rewards of the chests not skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIOpenChestsPanel : MonoBehaviour
{
    private const string Name = "UIOpenChestsPanel";
    private static UIOpenChestsPanel instance;

    public GameObject TipA;
    public GameObject TipB;
    public GameObject BtnGetAll;
    public List<UIOpenChestItem> Chests;

    public PriceItem Price;
    /// <summary>
    /// The same id feeds Price.Refresh and PayTools.BuyItem, so the shown price matches the
    /// purchase.
    /// </summary>
    int priceId = 65;

    List<Item> rewards;
    /// <summary>
    /// Becomes true once ClickCallback reveals the chests; before that ClosePanel does nothing.
    /// </summary>
    bool closeFlag = false;
    /// <summary>
    /// Holds the latest clicked id, chest 7 included, while lastSelectId only takes non-VIP picks;
    /// buyResult skips both.
    /// </summary>
    int selectId = -1;

    bool vipHasGot = false;         // 关于VIP开宝箱的两个标记
    /// <summary>
    /// Cleared in initPage along with vipHasGot, so each showing starts with no pick and the VIP
    /// chest unclaimed.
    /// </summary>
    int lastSelectId = -1;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int depth = 0)
    {
        UIManager.instance.ShowPanel(Name, depth);
        instance.initPage();
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(Name, false);
    }

    private void initPage()
    {
        closeFlag = false;
        vipHasGot = false;
        lastSelectId = -1;
        rewards = EndlessManager.instance.GetPushChestRewards();
        foreach (var chest in Chests)
        {
            chest.InitChest();
        }
        TipA.SetActive(true);
        TipB.SetActive(false);
        BtnGetAll.SetActive(false);
    }

    public void OnClickChest(int chestId)
    {
        MusicManager.instance.PlayLevelChestSound();
        selectId = chestId;
        if (chestId == 7)       //VIP的宝箱要另算
        {
            int vipLevel = VipManager.instance.getVipLevel();
            if (vipLevel <= 0)
            {
                
                LevelChestGiftConfig VipGiftConfig = EndlessManager.instance.GetChestGiftCfgByID(5);
                UIChestGiftPanel.Show(VipGiftConfig, PayPos.ArenaShop, null, 1000);   //VIP宝箱Id = 5       
            }
            else
            {
            // Rewards are indexed by chestId - 1, so chest 7 reads rewards[6] and chest 1 reads
            // rewards[0].
            UIGetItemTipsPanel.Show(rewards[chestId - 1], ClickVIPCallback, 900);
                AldeniaManager.instance.logSender.SendPageLog(false, "关卡结束开宝箱界面", "VIP专属宝箱按钮", "VIPLevel_" + vipLevel);
            }
        }
        else
        {
            UIGetItemTipsPanel.Show(rewards[chestId - 1], ClickCallback, 900);
            lastSelectId = chestId;
        }
    }

    private void ClickVIPCallback()                 //VIP宝箱的回调函数
    {
        if (!vipHasGot)
        {
            vipHasGot = true;
            // The vipHasGot guard opens the VIP chest only once even if its tip callback runs
            // again.
            Chests[6].OpenChest(rewards[6], true);
        }
        
    }

    public void ClickCallback()
    {
        // With no VIP level or the VIP chest already opened, every chest is revealed; otherwise
        // the last one is left closed.
        int num = (VipManager.instance.getVipLevel() <= 0 || vipHasGot)
                ? Chests.Count : (Chests.Count - 1);

        closeFlag = true;
        for (int i = 0; i < num; i++)
        {
            // Only the chest matching selectId gets the yellow base.
            Chests[i].OpenChest(rewards[i], Chests[i].ChestId == selectId);
        }

        TipA.SetActive(false);
        TipB.SetActive(true);
        BtnGetAll.SetActive(true);
        Price.Refresh(priceId);
    }

    public void ClosePanel()
    {
        if (closeFlag)
        {
            Hide();
        }
    }

    public void OnGetAllClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "关卡结束开宝箱界面", "全部购买按钮", "");
        // buyResult acts only on success, so a failed purchase leaves the panel open.
        PayTools.BuyItem(1520, priceId, 1, PayPos.ArenaShop, buyResult);
    }

    private void buyResult(bool success)
    {
        if (success)
        {
            string str = "获得";
            int count = 0;
            for (int i = 0; i < Chests.Count - 1; i++)    // 前6个宝箱奖励
            {
                if (Chests[i].ChestId == selectId || Chests[i].ChestId == lastSelectId ) continue;

                ItemManager.instance.AddItem(rewards[i].itemId, rewards[i].Count);
                count++;
                string sep;
                // The separator alternates by count, two spaces after the 1st, 3rd and 5th reward
                // and a newline after the 2nd and 4th, giving two rewards per line in the tip.
                sep = count % 2 != 0 ? "  " : "\n";
                str += rewards[i].name + "×" + rewards[i].Count + sep;

            }
            // The VIP reward is added here only when it was not already taken through its own tip.
            if (!vipHasGot)
            {
                ItemManager.instance.AddItem(rewards[6].itemId, rewards[6].Count);    // 给第7个宝箱（VIP宝箱）奖励
                str += rewards[6].name + "×" + rewards[6].Count;
            }
            UIManager.instance.showAlertTip(str);
            Hide();
        }
    }
}
