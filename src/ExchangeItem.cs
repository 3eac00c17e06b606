/*
 * One entry in a score-exchange list. Show stores the gift config and an optional callback and
 * fills the labels. OnExchangeClick compares ShakeScore with NeedScore and grants the gift
 * according to its item id range. Gifts 1040–1044 are tied to pets and gifts 100–106 are checked
 * for ownership. If the player already owns the pet or item, two dialogs are shown and the reward
 * becomes gold instead. All other ids are granted directly. Show must run first, because
 * tempConfig is read on click.
 */
using System;
using System.Linq;
using UnityEngine;

public class ExchangeItem : MonoBehaviour
{

    public UISprite IconSp;
    public UILabel CountLb;
    public UILabel NameLb;
    public UILabel NeedScoreLb;
    /// <summary>
    /// Gold given instead of an already-owned gift: CoinCountLess for the pet-linked range
    /// 1040–1044, CoinCountMore for the 100–106 range.
    /// </summary>
    public int CoinCountLess=2000;
    public int CoinCountMore=10000;
    private ShakeGiftConfig tempConfig;
    private CallBack_Void clickCallback;
    public void Show(ShakeGiftConfig giftConfig, CallBack_Void callback = null)
    {
        tempConfig = giftConfig;
        clickCallback = callback;
        this.IconSp.spriteName = giftConfig.GiftIcon;
        this.IconSp.SetMaxScale(96);
        this.CountLb.text = "×" + giftConfig.GiftCount;
        this.NameLb.text = giftConfig.GiftName;
        this.NeedScoreLb.text = giftConfig.NeedScore + "积分";
    }
    public void OnExchangeClick()
    {


        // The exchange is allowed only when the score is at least NeedScore; an equal score is
        // enough.
        int myScore = ShakeGiftManage.instance.ShakeScore;
        if (myScore < tempConfig.NeedScore)
        {
            UIManager.instance.showAlertTip("积分不足,快去摇礼物赚积分吧！");
        }
        else
        {

            Item gift = ItemManager.instance.GetItem(tempConfig.GiftItemId);
            // Each gift id from 1040 to 1044 maps to a pet id as gift.itemId - 1040 + 31, so 1040
            // maps to 31 and 1042 maps to 33.
            if (gift.itemId >= 1040 && gift.itemId <= 1044)
            {
                Item pet = ItemManager.instance.GetItem(gift.itemId - 1040 + 31);
                // Pet not owned: deduct the score, add the gift, then turn gift items into the pet
                // if there are enough of them.
                if (pet.Count == 0)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + tempConfig.GiftItemId + "_" + tempConfig.GiftCount);
                    ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                    ItemManager.instance.AddItem(tempConfig.GiftItemId, tempConfig.GiftCount);
                    UIManager.instance.showAlertTip("成功兑换 " + tempConfig.GiftName + "×" + tempConfig.GiftCount);


                    PetAttribute petAttr = PetManager.SharedPetManager().GetPetAttribute(pet.itemId);
                    // The count is read after AddItem, so the items just granted count toward the
                    // pet's charge cost; when the cost is met, that many items are used and one
                    // pet is added.
                    if (ItemManager.instance.GetItem(gift.itemId).Count >= petAttr.GetChargeCostItem().Count)
                    {
                        ItemManager.instance.UseItem(gift.itemId, petAttr.GetChargeCostItem().Count);
                        ItemManager.instance.AddItem(pet.itemId, 1);
                    }
                }
                else
                {
                    // Pet already owned: the first panel asks for confirmation, and only on true
                    // does a second panel announce the gold conversion.
                    string msg="你已拥有"+pet.name+",是否继续兑换？";
                    CallBack_Void_B callback = delegate(bool result)
                    {
                        if (result)
                        {
                            string sucessMsg="已将奖励兑换为"+CoinCountLess+"金币";
                            CallBack_Void_B callback2 = delegate(bool res)
                            {
                                // This runs when the second panel calls back, whatever value res
                                // has; only here is the score deducted and the gold granted.
                                AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + ItemID.千金币 + "_" + CoinCountLess);
                                ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                                ItemManager.instance.AddItem(ItemID.千金币, CoinCountLess);
                                UIManager.instance.showAlertTip("成功兑换"+CoinCountLess+"金币");
                            };
                            UIExchangeTipsPanel.Show(sucessMsg,callback2,200);
                        }
                    };
                    UIGetCoinPanel.Show(msg, callback, 200);
                
                
                
                }

            }
            else if (gift.itemId >= 100 && gift.itemId <= 106)
            {
                // In this range ownership is checked on the gift item itself, not on a derived
                // pet.
                if (gift.Count == 0)
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + tempConfig.GiftItemId + "_" + tempConfig.GiftCount);
                    ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                    ItemManager.instance.AddItem(tempConfig.GiftItemId, tempConfig.GiftCount);
                    UIManager.instance.showAlertTip("成功兑换 " + tempConfig.GiftName + "×" + tempConfig.GiftCount);
                }
                else
                {



                    string msg="你已拥有"+gift.name+",是否继续兑换？";
                    CallBack_Void_B callback = delegate(bool result)
                    {
                        if (result)
                        {
                            string sucessMsg="已将奖励兑换为"+CoinCountMore+"金币";
                            CallBack_Void_B callback2 = delegate(bool res)
                            {
                                AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + ItemID.千金币 + "_" + CoinCountMore);
                                ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                                ItemManager.instance.AddItem(ItemID.千金币, CoinCountMore);
                                UIManager.instance.showAlertTip("成功兑换"+CoinCountMore+"金币");
                            };
                            UIExchangeTipsPanel.Show(sucessMsg,callback2,200);
                        }
                    };
                    // The two-panel flow mirrors the pet branch, but it pays CoinCountMore.
                    UIGetCoinPanel.Show(msg, callback, 200);
                
                
                
                
                }
            }
            else
            {
                // Ids outside both ranges are granted with no ownership check.
                AldeniaManager.instance.logSender.SendPageLog(false, "积分兑换界面", "兑换成功", "兑换物品ID及数量__" + tempConfig.GiftItemId + "_" + tempConfig.GiftCount);
                ShakeGiftManage.instance.ShakeScore -= tempConfig.NeedScore;
                ItemManager.instance.AddItem(tempConfig.GiftItemId, tempConfig.GiftCount);
                UIManager.instance.showAlertTip("成功兑换 " + tempConfig.GiftName + "×" + tempConfig.GiftCount);
            }

            // This runs as soon as the branch returns; in the already-owned cases the panels have
            // only been opened, so the callback fires before any score is deducted.
            if (clickCallback!=null)
            {
                clickCallback();
            }
           
        }
    }
}
