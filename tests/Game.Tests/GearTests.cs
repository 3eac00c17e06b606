// The roles' gear, in-process: the VIP panels on the pay pipeline and the daily reward, the pets'
// counts as the menus read them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests the game's gear in-process. Each test calls Boot so the singleton managers exist, sets
    /// item counts and levels straight through ItemManager, then calls the same UI handlers or
    /// GameHelper.dealPay a button would. It then checks counts, levels and visible texts. The
    /// managers are static singletons shared by every test, so each test resets only the items it
    /// reads instead of relying on a clean state. The last two tests run the whole game in a
    /// separate process through GameRun and read its printed UI dumps instead.
    /// </summary>
    public class GearTests
    {
        /// <summary>
        /// Creates each missing singleton only when it is absent, so repeated calls across tests
        /// reuse the same objects. The pay SDK is assigned on PaymentManager.instance only after
        /// that object exists. VipManager and PetManager are built and initialised last, after the
        /// item, payment, data and alert objects.
        /// </summary>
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
                // The alert prefab gets its AlertPicItem and is deactivated, so the template
                // itself never shows among the visible texts that Shown scans.
                alertPic.objAlertPicItemPrefab.AddComponent<AlertPicItem>();
                alertPic.objAlertPicItemPrefab.SetActive(false);
            }
            // Billing runs through PAY_GP unless an earlier Boot already set an SDK.
            if (PaymentManager.instance.paymentSdk == null) PaymentManager.instance.paymentSdk = new ServerLib_PAY.PAY_GP();
            if (VipManager.instance == null)
            {
                var go = new GameObject("GearTestsManagers");
                go.AddComponent<VipManager>().Initialize();
                go.AddComponent<PetManager>().Initialize();
            }
        }

        /// <summary>
        /// Adds the difference between target and current count, so it works from any start. From 5
        /// to a target of 0 it adds -5; from 0 to 600 it adds 600.
        /// </summary>
        static void SetCount(int id, int count) => ItemManager.instance.AddItem(id, count - ItemManager.instance.GetItem(id).Count);
        /// <summary>
        /// Only active and enabled Text components count, so texts left on hidden panels from
        /// earlier steps cannot satisfy an assertion.
        /// </summary>
        static bool Shown(string text) => UnityEngine.Object.FindObjectsOfType<Text>().Any(t => t.isActiveAndEnabled && t.text.Contains(text));

        /// <summary>
        /// Sets the VIP item to count 0 and level 0 and clears today's claim, which is keyed by
        /// "VIP_Prefix" plus today's Ticks. The test then starts unpaid and unclaimed even if an
        /// earlier run claimed today.
        /// </summary>
        static void NotVipAndNotClaimedToday()
        {
            SetCount(VipManager.VIP_ITEM_ID, 0);
            ItemManager.instance.UpgradeItemTo(VipManager.VIP_ITEM_ID, 0);
            PlayerUtils.Save("VIP_Prefix" + DateTime.Today.Ticks, 0);
        }

        [Fact]
        public void PaidVipTakesItsDailyRewardOnceADay()
        {
            Boot();
            NotVipAndNotClaimedToday();
            // The switch makes the charge answer paid. The finally block turns it off even when a
            // step throws, so later tests never get paid charges by accident.
            GMGSDK.TestChargeAnswersPaid = true;
            try
            {
                GiftVipUI.Show();
                GiftVipUI.instance.OnClickBuyBtn();
                PayConfirmDialog.instance.OnClickOK();
            }
            finally { GMGSDK.TestChargeAnswersPaid = false; }
            Assert.Equal(1, VipManager.instance.getVipLevel());

            // Coins are read before the claim, so the +500 checks are relative to whatever earlier
            // tests left.
            int coins = ItemManager.instance.GetItem(ItemID.Coin).Count;
            VipUI.Show("test");
            Assert.True(VipUI.instance.objGetDailyRewardBtn.activeSelf);
            VipUI.instance.GetTodayVIPReward();
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(ItemID.Coin).Count);
            Assert.True(VipUI.instance.objAlreadyGetBtn.activeSelf);

            // A second claim on the same day leaves the coins at +500 and shows the
            // already-claimed message.
            VipUI.instance.GetTodayVIPReward();
            Assert.Equal(coins + 500, ItemManager.instance.GetItem(ItemID.Coin).Count);
            Assert.True(Shown("今日的特权奖励已经领取过了"));
        }

        [Fact]
        public void PetsLockedAndBelowTopAreCounted()
        {
            Boot();
            var pets = PetManager.SharedPetManager();
            // Pets use item ids from 31 upward, one per pet. With three pets, zeroing 31 to 33
            // locks them all.
            for (int i = 0; i < pets.GetPetCount(); i++) SetCount(31 + i, 0);
            Assert.Equal(new[] { 31, 32, 33 }, pets.GetLockedIds());
            // Owning pet 32 at level 1 unlocks it and makes it the only pet below its top level.
            SetCount(32, 1);
            ItemManager.instance.UpgradeItemTo(32, 1);
            Assert.Equal(new[] { 31, 33 }, pets.GetLockedIds());
            Assert.Equal(new[] { 32 }, pets.GetUnMaxPetIds());
            PetAttr pet = pets.GetPetAttribute(32);
            // Raising 32 to its evolution target level and then confirming the one-key upgrade
            // leaves no pet below top. Its hatch state moves to the named stage, and 31 and 33
            // stay locked, so not all pets are owned.
            ItemManager.instance.UpgradeItemTo(32, pet.GetEvoTargetLevel(pet.m_EvoLevel));
            pet.OneKeyUpgradeResult(true);
            Assert.Empty(pets.GetUnMaxPetIds());
            Assert.Equal(HatchState.确认孵化完成升级阶段, pets.GetPetHatchState(32));
            Assert.False(pets.IsAllPetGot());
        }

        [Fact]
        public void WeaponUpgradesForCoinsThenEvolvesIntoItsNextStage()
        {
            Boot();
            // Weapon 850 starts at level 1 with 600 coins and 30 diamonds. The first upgrade costs
            // 500, so it reaches level 2 with 100 coins left. The second upgrade, with only 100
            // coins, leaves the level at 2.
            EquipmentConfig first = EquipmentManager.instance.getEquipmentByItemID(850);
            SetCount(850, 1); ItemManager.instance.UpgradeItemTo(850, 1);
            SetCount(851, 0); SetCount(852, 0);
            SetCount((int)ItemID.Coin, 600); SetCount((int)ItemID.Diamond, 30);
            GameHelper.dealPay(first, DealReason.武器升级, PayPos.武器);
            Assert.Equal(2, first.Iitem.Level);
            Assert.Equal(100, ItemManager.instance.GetItem(ItemID.Coin).Count);
            GameHelper.dealPay(first, DealReason.武器升级, PayPos.武器);
            Assert.Equal(2, first.Iitem.Level);

            // Setting the level to evolutionStep1Lv puts the weapon in step 1. The evolution deal
            // then uses that level's pay config and the evolution max level. It ends at max level
            // with 851 owned, step 2 reached and all 30 diamonds spent.
            ItemManager.instance.UpgradeItemTo(850, first.evolutionStep1Lv);
            Assert.Equal(1, first.getWeaponStepLv());
            GameHelper.dealPay(first, DealReason.武器进化第一阶段, PayPos.武器, first.getPayConfigIDUpgradeByLevel(first.evolutionStep1Lv), first.getEvolutionMaxLevel());
            Assert.True(GameHelper.isMaxLevel(first));
            Assert.True(EquipmentManager.instance.getEquipmentByItemID(851).isGet());
            Assert.Equal(2, first.getWeaponStepLv());
            Assert.Equal(0, ItemManager.instance.GetItem(ItemID.Diamond).Count);
        }

        [Fact]
        public void EggDrawGivesFragmentsUntilThePrizeIsWon()
        {
            Boot();
            // Traced with 25 diamonds: the first draw gives fragment 1040, and the second gives
            // weapon 852 and uses up the fragment. That leaves 5 diamonds, so each draw cost 10. A
            // third draw with only 5 diamonds charges nothing.
            SetCount(852, 0); SetCount(1040, 0); SetCount((int)ItemID.Diamond, 25);
            var enter = new GameObject("GearTestsEggEnter");
            enter.AddComponent<UIButton>();
            var egg = enter.AddComponent<UIOpenEggEnter>();
            egg.Init(852, 1040, 2, false, OpenEggFrom.Equip);
            egg.OnOpenEquip();
            OpenEggUI.instance.OnClickOne();
            Assert.Equal(1, ItemManager.instance.GetItem(1040).Count);
            Assert.Equal(0, ItemManager.instance.GetItem(852).Count);
            OpenEggUI.instance.OnClickOne();
            Assert.Equal(1, ItemManager.instance.GetItem(852).Count);
            Assert.Equal(0, ItemManager.instance.GetItem(1040).Count);
            Assert.Equal(5, ItemManager.instance.GetItem(ItemID.Diamond).Count);
            OpenEggUI.instance.OnClickOne();
            Assert.Equal(5, ItemManager.instance.GetItem(ItemID.Diamond).Count);
            OpenEggUI.instance.OnClose();
        }

        [Fact]
        public void XpStonesAreBoughtWithDiamondsOrNotAtAll()
        {
            Boot();
            // With 7 diamonds, one stone costs 5 and leaves 2. The 15-stone buy cannot be paid
            // from 2, so neither count changes.
            SetCount(950, 0); SetCount((int)ItemID.Diamond, 7);
            UIManager.instance.ShowPanel(XPStoneBuyUI.Name);
            var buy = UnityEngine.Object.FindObjectOfType<XPStoneBuyUI>();
            buy.SetNum1();
            buy.BuyXPStone();
            Assert.Equal(1, ItemManager.instance.GetItem(950).Count);
            Assert.Equal(2, ItemManager.instance.GetItem(ItemID.Diamond).Count);
            buy.SetNum15();
            buy.BuyXPStone();
            Assert.Equal(1, ItemManager.instance.GetItem(950).Count);
            Assert.Equal(2, ItemManager.instance.GetItem(ItemID.Diamond).Count);
            buy.OnClose();
        }

        [Fact]
        public void RoleSelectsWeaponButtonOpensWeaponUIWhereAnUpgradeSpendsCoins()
        {
            // Runs the game in its own process on a returning player's data. Each "show" prints a
            // dump whose first line is UIRoot.
            var dir = GameRun.ReturningDir("");
            var r = GameRun.RunIn(dir, "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_1", "wait 3", "tap RolesUI.OpenWeaponUI", "wait 1", "show",
                "tap WeaponUI.OnClickUpgrade", "wait 1", "show", "tap WeaponUI.OnClickUpgrade", "wait 1", "show", "tap WeaponUI.OnClose", "wait 1", "show");
            // The leading "\n" lets the first dump's UIRoot line match the separator. Skip(1)
            // drops the text before it, so the four shows give four pieces. Coins go 1000 to 500
            // on the first upgrade and stay 500 on the second, and closing returns to MainUI.
            var shows = ("\n" + r.Output).Split("\nUIRoot\n").Skip(1).ToArray();
            Assert.Equal(4, shows.Length);
            Assert.Contains("\n  WeaponUI\n", shows[0]);
            Assert.Contains("labCoin: \"1000\"", shows[0]);
            Assert.Contains("labCoin: \"500\"", shows[1]);
            Assert.Contains("labCoin: \"500\"", shows[2]);
            Assert.DoesNotContain("\n  WeaponUI\n", shows[3]);
            Assert.Contains("\n  MainUI\n", shows[3]);
        }

        // Role select's weapon screen: the evolution takes 60 diamonds once; pressed again on the evolved weapon it is
        // refused with nothing charged.
        [Fact]
        public void ASecondWeaponEvolutionIsRefusedWithNothingCharged()
        {
            // The fragment is spliced into the returning player's prefs, which is why it starts
            // with a comma. It sets 200 of item 1, which ItemsTests uses as diamonds.
            var dir = GameRun.ReturningDir(",\"DATACONVERT\":[\"i\",\"1\"],\"item_count_1\":[\"i\",\"200\"]");
            var r = GameRun.RunIn(dir, "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_1", "wait 3", "tap RolesUI.OpenWeaponUI",
                "wait 1", "tap WeaponUI.OnClickEvolution", "wait 1", "show", "tap WeaponUI.OnClickEvolution", "wait 1", "show");
            // Without a leading "\n" the pieces start at the text before the first dump. Only the
            // last two pieces, the dumps after each evolution tap, are read.
            var shows = r.Output.Split("\nUIRoot\n");
            Assert.Contains("鲁班七号之刃进化为鲁班七号之锋", shows[^2]);
            // Both dumps show 140 diamonds, that is 200 minus one 60-diamond evolution, so the
            // second tap charged nothing.
            Assert.Equal(new[] { 140, 140 }, new[] { GameRun.Values(shows[^2], "labDiamond")[0], GameRun.Values(shows[^1], "labDiamond")[0] });
        }
    }
}
