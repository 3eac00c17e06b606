// The pages that role select (RolesUI), the endless role select's party button, the gift pushes, the consent's links
// and the intro movie open: each does its job, driven as a player reaches it.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RolePagesTests
    {
        static readonly string[] ToRoleSelect = { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip",
            "tap MainUI.StartGame StartGame_1", "wait 3", "tap DailyLoginPanel.OnClose" };

        static readonly string[] ToThirdRole = { "tap RolesUI.ResetClick", "tap RolesUI.NextBtnClick", "wait 1", "tap RolesUI.ResetClick",
            "tap RolesUI.NextBtnClick", "wait 1", "tap RolesUI.StartGame", "tap DifficultyChoice.Close" };

        static string[] Screens(GameRun.Result r) => r.Output.Split("UIRoot\n").Skip(1).ToArray();

        static string Panel(string screen, string name)
        {
            string[] lines = screen.Split('\n');
            int at = System.Array.FindIndex(lines, l => l == "  " + name);
            Assert.True(at >= 0, name + " is not shown:\n" + screen);
            return string.Join("\n", lines.Skip(at).TakeWhile((l, i) => i == 0 || l.StartsWith("    ")));
        }

        // The upgrade button opens the role's upgrade screen: level 2 is free for the first role, level 3 costs 600 coins.
        // The equipment button opens the equipment screen on the role's weapon, whose upgrade costs 500 coins.
        [Fact]
        public void UpgradeAndEquipmentPagesPayForTheNextLevel()
        {
            var dir = GameRun.NewDataDir();
            // 3000 saved coins, with the 1000 a new player starts with.
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"item_count_2\":[\"i\",\"3000\"]}");
            var r = GameRun.RunIn(dir, ToRoleSelect.Concat(new[] { "tap RolesUI.OnUpgrade", "wait 1", "tap RoleUpgradeUI.OnClickUpgradeBtn", "wait 1",
                "tap RoleUpgradeUI.OnClickUpgradeBtn", "wait 1", "show", "tap RoleUpgradeUI.OnClose", "tap RolesUI.OpenEquipmentUI", "wait 1",
                "tap WeaponUI.OnClickUpgrade", "wait 1", "show" }).ToArray());
            string[] s = Screens(r);
            Assert.Contains("鲁班七号升到3级", s[^2]);
            Assert.Contains("labLevel: \"LV.3\"", Panel(s[^2], "RolesPanel"));
            Assert.Contains("labCoin: \"3400\"", s[^2]);
            Assert.Contains("m_weaponName: \"鲁班七号之刃\"\n      m_lv: \"2/5\"", Panel(s[^1], "WeaponUI"));
            Assert.Contains("labCoin: \"2900\"", s[^1]);
        }

        // Starting with a locked role shows the lock page with the role and its price: 熊二 is bought with 800 of the 1000
        // coins; 功夫熊猫's 5000 are too many, the coins that lack are offered for money, which billing refuses; the lock page's
        // start then runs the mode with the role chosen before.
        [Fact]
        public void TheLockPageBuysARoleRefusesTooFewCoinsAndStartsWithTheOwnRole()
        {
            var r = GameRun.Run(ToRoleSelect.Concat(ToThirdRole).Concat(new[] { "tap RolesUI.StartGame", "wait 1", "show",
                "tap LockRoleViewUI.OnBuy", "wait 1", "show", "tap RolesUI.ResetClick", "tap RolesUI.NextBtnClick", "wait 1",
                "tap RolesUI.ResetClick", "tap RolesUI.NextBtnClick", "wait 1", "tap RolesUI.StartGame", "wait 1",
                "tap LockRoleViewUI.OnBuy", "wait 1", "show", "tap PayConfirmDialog.OnClickOK", "wait 1", "show",
                "tap LockRoleViewUI.OnStartGame", "wait 14", "show" }).ToArray());
            string[] s = Screens(r);
            string locked = Panel(s[^5], "LockRoleViewPanel");
            Assert.Contains("labName: \"熊二\"", locked);
            Assert.Contains("label: \"800\"", locked);
            Assert.DoesNotContain("  LockRoleViewPanel", s[^4]);
            Assert.Contains("labLevel: \"LV.1\"", Panel(s[^4], "RolesPanel"));
            Assert.Contains("labCoin: \"200\"", s[^4]);
            Assert.Contains("label: \"5000\"", Panel(s[^3], "LockRoleViewPanel"));
            Assert.Contains("是否花费2元购买5000金币?", s[^3]);
            Assert.Contains("labCoin: \"200\"", s[^2]);
            Assert.Contains("labTitle: \"功夫熊猫\"", s[^2]);
            Assert.Contains("  GameUI", s[^1]);
            Assert.DoesNotContain("  RolesPanel", s[^1]);
            Assert.DoesNotContain("  LockRoleViewPanel", s[^1]);
        }

        // A role bought on role select pushes the one-key offer to the top level (60 diamonds); it goes when the run starts.
        [Fact]
        public void TheOneKeyOfferAfterABuyShowsItsPriceAndGoesWithTheRun()
        {
            var r = GameRun.Run(ToRoleSelect.Concat(ToThirdRole).Concat(new[] { "tap RolesUI.OnBuy", "wait 1", "show",
                "tap RolesUI.StartGame", "wait 14", "show" }).ToArray());
            string[] s = Screens(r);
            string offer = Panel(s[^2], "RoleUpgradeUI");
            Assert.Contains("objOneKeyText: \"一键满级\"", offer);
            Assert.Contains("textCoinOrDiamond: \"60\"", offer);
            Assert.Contains("labLevel: \"LV.1\"", Panel(s[^2], "RolesPanel"));
            Assert.Contains("  GameUI", s[^1]);
            Assert.DoesNotContain("  RoleUpgradeUI", s[^1]);
        }

        // The role weapon page tells whose weapon it is and its damage; unowned, its get button opens the weapon gift
        // (100 diamonds), which 20 diamonds cannot buy and billing does not pay.
        [Fact]
        public void TheRoleWeaponPageLeadsToTheWeaponGift()
        {
            var r = GameRun.Run(ToRoleSelect.Concat(new[] { "tap RolesUI.OpenRoleWeaponPanel", "wait 1", "tap UIRoleWeaponPanel.OnGet",
                "wait 1", "tap UIWeaponGiftPanel.OnBuyWeaponGift", "wait 1", "tap PayConfirmDialog.OnClickOK", "wait 1", "show" }).ToArray());
            string last = Screens(r)[^1];
            string weapon = Panel(last, "UIRoleWeaponPanel");
            Assert.Contains("labRole: \"鲁班七号\"", weapon);
            Assert.Contains("labDamage: \"10\"", weapon);
            Assert.Contains("btnGet", weapon);
            Assert.Contains("label: \"100\"", Panel(last, "UIWeaponGiftPanel"));
            Assert.Contains("labDiamond: \"20\"", last);
        }

        // A weapon that becomes owned while its page is up shows as owned: the get button goes.
        [Fact]
        public void TheRoleWeaponPageShowsAWeaponGotMeanwhile()
        {
            var items = GameRun.Items;
            int weaponId = 304;
            items.AddItem(weaponId, -items.GetItem(weaponId).Count);
            UIRoleWeaponPanel.Show(weaponId, EnterRoleWeapon.RolePanel);
            Assert.True(UIRoleWeaponPanel.instance.btnGet.activeSelf);
            items.AddItem(weaponId, 1);
            Assert.False(UIRoleWeaponPanel.instance.btnGet.activeSelf);
            UIRoleWeaponPanel.instance.OnClose();
            items.AddItem(weaponId, -1);
        }

        // With the party open, the endless role select's party button shows the snowmen and the planting tree's water and
        // fertilizer that the runs gathered. Before it, its shoes button opens the shoes page on the role's shoes, not yet
        // bought, with their price in coins.
        [Fact]
        public void TheWinterPartyPageShowsWhatTheRunsGathered()
        {
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), "{\"uid\":\"10001\",\"params\":{\"isOpenWinterParty\":1}}");
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"isGuide\":[\"i\",\"1\"],\"isAgreePrivacy\":[\"i\",\"1\"]," +
                "\"item_count_1042\":[\"i\",\"3\"],\"item_count_1043\":[\"i\",\"2\"],\"WinterPartySnowMan\":[\"i\",\"7\"]}");
            var r = GameRun.RunIn(dir, "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap RoleUI.OnClickShoesBtn", "wait 1", "show", "tap ShoesUI.OnClose", "wait 2",
                "tap RoleUI.OnClickWinterPartyBtn", "wait 1", "show");
            string shoes = Panel(Screens(r)[^2], "ShoesUI");
            Assert.Contains("textName: \"鲁班七号的跑鞋\"", shoes);
            Assert.Contains("textRole: \"鲁班七号专属\"", shoes);
            Assert.Contains("textAttribute: \"解锁后获得加成\"", shoes);
            Assert.Contains("textCoinOrDiamond: \"1500\"", shoes);
            Assert.DoesNotContain("  ShoesUI", Screens(r)[^1]);
            string party = Panel(Screens(r)[^1], "WinterPartyUI");
            Assert.Contains("textSnowMan: \"7\"", party);
            Assert.Contains("textWater: \"3\"", party);
            Assert.Contains("textFertilize: \"2\"", party);
        }

        // The run's end hands the pickups on: water and fertilizer to the planting tree's items, snowmen to the party's count.
        [Fact]
        public void ARunsWinterPartyPickupsAreHandedOnAtItsEnd()
        {
            var items = GameRun.Items;
            var party = new GameObject("WinterParty").AddComponent<WinterPartyManager>();
            int water = items.GetItem(ItemID.Water).Count, fertilizer = items.GetItem(ItemID.Fertilizer).Count, snowmen = party.SnowManCount;
            party.m_GetWaterCountInGame = 2;
            party.m_GetFertilizeCountInGame = 1;
            party.m_GetSnowManCountInGame = 4;
            party.OnRunEnd();
            Assert.Equal(water + 2, items.GetItem(ItemID.Water).Count);
            Assert.Equal(fertilizer + 1, items.GetItem(ItemID.Fertilizer).Count);
            Assert.Equal(snowmen + 4, party.SnowManCount);
            Assert.Equal(0, party.m_GetWaterCountInGame + party.m_GetFertilizeCountInGame + party.m_GetSnowManCountInGame);
        }

        // Gifts pushed by the remote config open through their pages: the family and weapon gifts at role select show their
        // prices.
        [Fact]
        public void APushedGiftShowsItsPrice()
        {
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), "{\"uid\":\"10001\",\"params\":{\"ShowGiftsBox\":\"5_1_100_1,1_2_100_1\"}}");
            var r = GameRun.RunIn(dir, "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip", "wait 1",
                "show", "tap LittleGiftPanel.OnClose", "tap MainUI.StartGame StartGame_1", "wait 3", "show");
            string[] s = Screens(r);
            Assert.Contains("BtnName: \"获得\"", Panel(s[^2], "LittleGiftPanel"));
            Assert.Contains("label: \"300钻石\"", Panel(s[^1], "AutomanFamilyGiftPanel"));

            dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), "{\"uid\":\"10001\",\"params\":{\"ShowGiftsBox\":\"4_2_100_1\"}}");
            r = GameRun.RunIn(dir, ToRoleSelect.Append("show").ToArray());
            Assert.Contains("label: \"100\"", Panel(Screens(r)[^1], "UIWeaponGiftPanel"));
        }

        // The consent's links go to the SDK's pages (logged) and leave the consent usable; the intro movie that follows
        // is gone after the skip, and a mode picked during it goes on to role select.
        [Fact]
        public void ThePrivacyLinksAreLoggedAndTheIntroSkipLeavesNoMovie()
        {
            var r = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickUserPrivacy", "tap UserPrivacyUI.OnclickUserServer", "wait 1", "show",
                "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.StartGame StartGame_1", "wait 1", "show",
                "tap SkipCGPanel.OnClickSkip", "wait 3", "show");
            string[] s = Screens(r);
            Assert.Contains("[GMGSDK] jumpUserprivacyPage", r.Errors);
            Assert.Contains("[GMGSDK] jumpUserServerPage", r.Errors);
            Assert.Contains("\n  UIUserPrivacy\n", s[^3]);
            Assert.Contains("\nCGStartPrefab(Clone)", s[^2]);
            Assert.Contains("  SkipCGPanel", s[^2]);
            Assert.DoesNotContain("CGStartPrefab(Clone)", s[^1]);
            Assert.Contains("  RolesPanel", s[^1]);
        }

        // A pushed gift of a type the push does not name (7) opens the super gift, whose close (after its countdown) closes it.
        [Fact]
        public void ThePushedDefaultGiftOpensAndCloses()
        {
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), "{\"uid\":\"10001\",\"params\":{\"ShowGiftsBox\":\"7_1_100_1\"}}");
            string[] s = Screens(GameRun.RunIn(dir, "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip", "show",
                "tap SuperGiftPanel.OnCloseClick", "show"));
            Assert.Contains("closeBtn", Panel(s[^2], "SuperGiftPanel"));
            Assert.DoesNotContain("SuperGiftPanel", s[^1]);
        }

        // A returning player who has not seen the intro gets it once; the endless button pressed during it leads to the
        // endless role select alone after the skip.
        [Fact]
        public void TheIntroOfAReturningPlayerIsOneMovieAndTheEndlessButtonDuringItLeadsToItsRoleSelect()
        {
            var r = GameRun.RunIn(GameRun.ReturningDir(""), "wait 3", "show", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap SkipCGPanel.OnClickSkip", "wait 2", "show");
            string[] s = Screens(r);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(s[^2], "\nCGStartPrefab\\(Clone\\)"));
            Assert.DoesNotContain("CGStartPrefab(Clone)", s[^1]);
            Assert.Contains("  RoleUI", s[^1]);
            Assert.DoesNotContain("  RolesPanel", s[^1]);
        }
    }
}
