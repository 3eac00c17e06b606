// The roles' gear, in-process: the VIP panels on the pay pipeline and the daily reward, the pets'
// counts as the menus read them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GearTests
    {
        static void Boot()
        {
            if (ItemManager.instance == null || PaymentManager.instance == null || UIManager.instance == null)
            {
                var boot = new GameObject("GearTestsBoot");
                boot.AddComponent<UIManager>();
                boot.AddComponent<MusicManager>();
                boot.AddComponent<ItemManager>();
                boot.AddComponent<PaymentManager>();
            }
            if (DataController.instance == null) new GameObject("GearTestsData").AddComponent<DataController>();
            if (AlertPicManager.instance == null)
            {
                var alertPic = new GameObject("GearTestsAlertPic").AddComponent<AlertPicManager>();
                alertPic.objAlertPicItemPrefab.AddComponent<AlertPicItem>();
                alertPic.objAlertPicItemPrefab.SetActive(false);
            }
            if (PaymentManager.instance.paymentSdk == null) PaymentManager.instance.paymentSdk = new ServerLib_PAY.PAY_GP();
            if (VipManager.instance == null)
            {
                var go = new GameObject("GearTestsManagers");
                go.AddComponent<VipManager>().Initialize();
                go.AddComponent<PetManager>().Initialize();
            }
        }

        static void SetCount(int id, int count) => ItemManager.instance.AddItem(id, count - ItemManager.instance.GetItem(id).Count);
        static bool Shown(string text) => UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.isActiveAndEnabled && t.text.Contains(text));

        static void NotVipAndNotClaimedToday()
        {
            SetCount(VipManager.VIP_ITEM_ID, 0);
            ItemManager.instance.UpgradeItemTo(VipManager.VIP_ITEM_ID, 0);
            PlayerUtils.Save("VIP_Prefix" + DateTime.Today.Ticks, 0);
        }

        [Fact]
        public void VipBoughtWithUnpaidBillingIsNotGranted()
        {
            Boot();
            NotVipAndNotClaimedToday();
            GMGSDK.TestChargeAnswersPaid = false;
            GiftVipUI.Show();
            GiftVipUI.instance.OnClickBuyBtn();
            PayConfirmDialog.instance.OnClickOK();
            Assert.False(VipManager.instance.IsVip());
        }

        [Fact]
        public void PaidVipTakesItsDailyRewardOnceADay()
        {
            Boot();
            NotVipAndNotClaimedToday();
            GMGSDK.TestChargeAnswersPaid = true;
            try
            {
                GiftVipUI.Show();
                GiftVipUI.instance.OnClickBuyBtn();
                PayConfirmDialog.instance.OnClickOK();
            }
            finally { GMGSDK.TestChargeAnswersPaid = false; }
            Assert.Equal(1, VipManager.instance.getVipLevel());

            int coins = ItemManager.instance.GetItem(ItemID.Coin).Count;
            VipUI.Show("test");
            Assert.True(VipUI.instance.objGetDailyRewardBtn.activeSelf);
            VipUI.instance.GetTodayVIPReward();
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(ItemID.Coin).Count);
            Assert.True(VipUI.instance.objAlreadyGetBtn.activeSelf);

            VipUI.instance.GetTodayVIPReward();
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(ItemID.Coin).Count);
            Assert.True(Shown("今日的特权奖励已经领取过了"));
        }

        [Fact]
        public void VipLevelsGoUpOneAtATimeAndNeverDown()
        {
            Boot();
            NotVipAndNotClaimedToday();
            Assert.True(VipManager.instance.hasNextLevel());
            VipManager.instance.levelUp();
            VipManager.instance.levelUp();
            Assert.Equal(2, VipManager.instance.getVipLevel());
            VipManager.instance.VipLevelUpToLevel(3);
            Assert.False(VipManager.instance.hasNextLevel());
            VipManager.instance.levelUp();
            VipManager.instance.VipLevelUpToLevel(1);
            Assert.Equal(3, VipManager.instance.getVipLevel());
            NotVipAndNotClaimedToday();
        }

        [Fact]
        public void PetsLockedAndBelowTopAreCounted()
        {
            Boot();
            var pets = PetManager.SharedPetManager();
            for (int i = 0; i < pets.GetPetCount(); i++) SetCount(31 + i, 0);
            Assert.Equal(new[] { 31, 32, 33 }, pets.GetLockedIds());
            SetCount(32, 1);
            ItemManager.instance.UpgradeItemTo(32, 1);
            Assert.Equal(new[] { 31, 33 }, pets.GetLockedIds());
            Assert.Equal(new[] { 32 }, pets.GetUnMaxPetIds());
            PetAttr pet = pets.GetPetAttribute(32);
            ItemManager.instance.UpgradeItemTo(32, pet.GetEvoTargetLevel(pet.m_EvoLevel));
            pet.OneKeyUpgradeResult(true);
            Assert.Empty(pets.GetUnMaxPetIds());
            Assert.Equal(HatchState.确认孵化完成升级阶段, pets.GetPetHatchState(32));
            Assert.False(pets.IsAllPetGot());
        }
    }
}
