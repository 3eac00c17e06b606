// The panels that the menu's buttons open (MainUI), driven through their own buttons as a player taps them.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs the game in its own process through GameRun.Run. Each script reaches the menu through
    /// ToMenu, taps buttons as Panel.Method, waits in seconds and prints the UI with "show".
    /// Screens splits the output at each dump, so tests index dumps from the end. Some tests start
    /// a second run in the same data directory to check what was saved.
    /// </summary>
    public class MenuPanelsTests
    {
        static readonly string[] ToMenu = { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip" };
        /// <summary>
        /// The appended quit ends the game process after the last step.
        /// </summary>
        static string[] FromMenu(params string[] lines) => ToMenu.Concat(lines).Append("quit").ToArray();
        /// <summary>
        /// Each piece after a separator is one dump, so s[^1] is the last "show" and s[^3] the
        /// third from last.
        /// </summary>
        static string[] Screens(GameRun.Result r) => r.Output.Split("\nUIRoot\n");

        [Fact]
        public void TheWheelShowsItsSixPrizesTheFirstSpinIsFreeAndTheNextCosts3000Coins()
        {
            // Coins start at 1000. The first spin is free, and its 1000-coin prize makes 2000 with
            // 19 spins left. The next spin needs 3000 coins, so with 2000 it offers a coin pack
            // instead and the coins stay 2000.
            var r = GameRun.Run(FromMenu("tap MainUI.ShowLottery", "wait 1", "show", "tap LotteryModuleUI.StartLottery", "wait 1",
                "tap LotteryModuleUI.OnClose", "wait 8", "show", "tap LotteryModuleUI.StartLottery", "wait 1", "show"));
            string[] s = Screens(r);
            Assert.Contains("labName: \"艾克斯奥特曼*1\"", s[^3]);
            Assert.Contains("labCanStartTimes: \"今天剩余次数:20\"", s[^3]);
            Assert.Contains("LotteryModuleUI", s[^2]);
            Assert.Contains("labRewardName: \"金币*1000\"", s[^2]);
            Assert.Contains("textCoin: \"2000\"", s[^2]);
            Assert.Contains("labCanStartTimes: \"今天剩余次数:19\"", s[^2]);
            Assert.Contains("是否花费2元购买5000金币?", s[^1]);
            Assert.Contains("textCoin: \"2000\"", s[^1]);
        }

        [Fact]
        public void APetIsBoughtWithCoinsItsHatchSkippedWithDiamondsAndTheEggKeptAfterARestart()
        {
            // Buying the pet takes coins from 1000 to 200, and skipping the first hatch takes
            // diamonds from 20 to 10. The broken egg with second-hatch progress 0/3 is still there
            // in a second run on the same data directory.
            var r = GameRun.Run(FromMenu("tap MainUI.OnPet", "wait 1", "show", "tap PetUIItem.OnClickBuyPetBtn", "wait 1",
                "tap PetUIItem.OnClickStartHatch", "wait 1", "tap PetUIItem.OnClickOneKeyHatchFirst", "wait 1",
                "tap PetUIItem.OnClickEndHatch", "wait 2", "show"));
            string[] s = Screens(r);
            Assert.Contains("textName: \"风翼白虎\"", s[^2]);
            Assert.Contains("textLevel: \"等级0\"", s[^2]);
            Assert.Contains("Pet_31_BrokenEgg", s[^1]);
            Assert.Contains("textHatchSecondProgress: \"0/3\"", s[^1]);
            Assert.Contains("textCoin: \"200\"", s[^1]);
            Assert.Contains("textDiamond: \"10\"", s[^1]);
            var again = GameRun.RunIn(r.DataDir, FromMenu("tap MainUI.OnPet", "wait 1", "show"));
            Assert.Contains("textHatchSecondProgress: \"0/3\"", again.Output);
        }

        /// <summary>
        /// The three taps on the second-hatch button fill the 0/3 progress before the hatch is
        /// ended.
        /// </summary>
        static readonly string[] BuyAndHatchFox = { "tap MainUI.OnPet", "wait 1", "tap PetUIItem.OnClickBuyPetBtn", "wait 1",
            "tap PetUIItem.OnClickStartHatch", "wait 1", "tap PetUIItem.OnClickOneKeyHatchFirst", "wait 1", "tap PetUIItem.OnClickEndHatch", "wait 2",
            "tap PetUIItem.OnClickHatchSecondBtn", "wait 2", "tap PetUIItem.OnClickHatchSecondBtn", "wait 2", "tap PetUIItem.OnClickHatchSecondBtn", "wait 2",
            "tap PetUIItem.OnClickEndHatch", "wait 5" };

        [Fact]
        public void AHatchedPetIsCalledUpOnlyFromLevel2AndTwoFedApplesRaiseItALevel()
        {
            // Calling the pet up at level 0 is refused (s[^3]), and upgrading without food opens
            // the food shop (s[^2]). After the apple gift, two upgrade taps reach level 2 with
            // progress back to 0/2, and the pet is called up.
            var r = GameRun.Run(FromMenu(BuyAndHatchFox.Concat(new[] { "tap PetUIItem.OnClickEquipBtn", "show",
                "tap PetUIItem.OnClickUpgradeBtn", "wait 2", "show", "tap PetFoodShopUI.OnClickBuyAppleGift", "wait 1", "tap PetFoodShopUI.OnClose",
                "tap PetUIItem.OnClickUpgradeBtn", "wait 2", "tap PetUIItem.OnClickUpgradeBtn", "wait 4", "tap PetUIItem.OnClickEquipBtn", "show" }).ToArray()));
            string[] s = Screens(r);
            Assert.Contains("宠物达到2级，才能召唤！", s[^3]);
            Assert.Contains("PetFoodShopUI", s[^2]);
            Assert.Contains("textLevel: \"等级2\"", s[^1]);
            Assert.Contains("textUpgradeProgress: \"0/2\"", s[^1]);
            Assert.Contains("召唤成功!", s[^1]);
            Assert.Contains("objDontEquipBtn", s[^1]);
        }

        [Fact]
        public void EachEggCostsAHammerAndGivesAPrizeTheTwoFreeHammersComeOnceADay()
        {
            // The first egg leaves one hammer at 1/20 uses. The second uses the last hammer at
            // 2/20. The third, with none left, asks to buy with diamonds.
            var r = GameRun.Run(FromMenu("tap PoundEggUI.OnClickEggLeft", "wait 3", "show", "tap PoundEggUI.OnClickEggRight", "wait 3",
                "tap PoundEggUI.OnClickEggRight", "wait 1", "show", "tap ChooseBuyTipUI.OnClickCheap", "wait 1", "show"));
            string[] s = Screens(r);
            Assert.Contains("textHammerCount: \"x1\"", s[^3]);
            Assert.Contains("TimesLimit: \"今天使用次数 1/20\"", s[^3]);
            Assert.Contains("objAlertPicItemPrefab(Clone)", s[^3]);
            Assert.Contains("TimesLimit: \"今天使用次数 2/20\"", s[^2]);
            Assert.Contains("哎呀，没有锤子了，是否花费钻石购买？", s[^2]);
            // The cheap pack: one hammer for 10 of the 20 diamonds.
            Assert.Contains("textHammerCount: \"x1\"", s[^1]);
            Assert.Contains("textDiamond: \"10\"", s[^1]);
            // The two-space indent matches only a top-level panel entry, so this checks that the
            // dialog closed.
            Assert.DoesNotContain("  ChooseBuyTipUI", s[^1]);
            // A second run on the same data directory keeps the bought hammer and the 2/20 daily
            // count.
            var again = GameRun.RunIn(r.DataDir, "wait 8", "show", "quit");
            Assert.Contains("textHammerCount: \"x1\"", again.Output);
            Assert.Contains("TimesLimit: \"今天使用次数 2/20\"", again.Output);
        }

        [Fact]
        public void TheActivityHubShowsThePlayersNumberAndHelpAndAboutShowTheSdksTexts()
        {
            // Each panel is closed before the next is opened, so each dump holds only the panel
            // just shown.
            var r = GameRun.Run(FromMenu("tap MainUI.ShowActivity", "wait 1", "show", "tap ActivityUI.OnClose", "tap MainUI.OnHelpButtonClick", "wait 1", "show",
                "tap HelpUI.OnClose", "tap MainUI.OnAboutButtonClick", "wait 1", "show"));
            string[] s = Screens(r);
            Assert.Contains("uidLabel: \"游戏编号:10001\"", s[^3]);
            Assert.DoesNotContain("ActivityPanel", s[^2]);
            Assert.Contains("help: \"遥控器左右键换道，上键跳跃，下键滑铲。\"", s[^2]);
            Assert.DoesNotContain("HelpPanel", s[^1]);
            Assert.Contains("about: \"本游戏由发行方提供服务。\"", s[^1]);
        }
    }
}
