// The pages that role select's and the menu's buttons open and that the code has under other names: the lucky wheel,
// the activity page's wheel and exchange, the red packets, the pet gift and the support page.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs the game in its own process with the same ToMenu, FromMenu and Screens helpers as the
    /// menu tests. Panel cuts one panel's block out of a dump, so a field is matched only inside
    /// that panel. Some tests write or edit playerprefs.json before a run to set points, owned
    /// items or daily counters. Other tests build returning-player data with extra entries spliced
    /// in.
    /// </summary>
    public class PagesTests
    {
        static readonly string[] ToMenu = { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip" };
        static string[] FromMenu(params string[] lines) => ToMenu.Concat(lines).Append("quit").ToArray();
        static string[] Screens(GameRun.Result r) => r.Output.Split("\nUIRoot\n");
        /// <summary>
        /// Skips to the line that is exactly two spaces plus the name, then keeps lines indented at
        /// least four spaces. It stops at the next top-level panel, and it returns an empty string
        /// when the panel is absent.
        /// </summary>
        static string Panel(string screen, string name) =>
            string.Join("\n", screen.Split('\n').SkipWhile(l => l != "  " + name).TakeWhile((l, i) => i == 0 || l.StartsWith("    ")));

        [Fact]
        public void RoleSelectsWheelSpinsOnATicketBoughtWithCoinsCountsTheDayAndRefusesPast20()
        {
            // The wheel opens at 0/20 uses with no ticket. Starting without a ticket offers one
            // for 500 coins. After buying and closing, a spin uses the ticket, showing 1/20 and 0
            // tickets.
            var r = GameRun.Run(FromMenu("tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickLotteryBtn", "wait 1", "show",
                "tap LotteryUI_IOS.OnClickStartBtn", "wait 1", "show", "tap IosBuyLotteryTicketUI.OnClickBuyBtn", "wait 1", "tap IosBuyLotteryTicketUI.OnClose",
                "tap LotteryUI_IOS.OnClickStartBtn", "wait 4.5", "show", "wait 1.8", "show"));
            string[] s = Screens(r);
            Assert.Contains("TimesLimit: \"今天使用次数 0/20\"", Panel(s[^4], "LotteryUI_IOS"));
            Assert.Contains("textLotteryTicket: \"0\"", Panel(s[^4], "LotteryUI_IOS"));
            Assert.Contains("textDescribe: \"是否花费500金币购买1抽奖劵\"", Panel(s[^3], "IosBuyLotteryTicketUI"));
            Assert.Contains("TimesLimit: \"今天使用次数 1/20\"", Panel(s[^1], "LotteryUI_IOS"));
            Assert.Contains("textLotteryTicket: \"0\"", Panel(s[^1], "LotteryUI_IOS"));
            // The needle stops 3.7 to 6.2 s after the start, as the draw falls; the prize's tip stays 2 s.
            Assert.Matches("Text: \"恭喜获得:\\S+x\\d+\"", s[^2] + s[^1]);

            string prefs = Path.Combine(r.DataDir, "playerprefs.json");
            // The regex swaps the whole array saved for TODAY_LOTTERY_TIMES for a count of 20,
            // marking the day's spins used.
            string json = Regex.Replace(File.ReadAllText(prefs), "\"TODAY_LOTTERY_TIMES\":\\s*\\[[^\\]]*\\]", "\"TODAY_LOTTERY_TIMES\":[\"i\",\"20\"]");
            // Inserts a count of 1 for item 1047 and moves its old value under an "unused" key, so
            // the JSON stays valid.
            File.WriteAllText(prefs, json.Replace("\"item_count_1047\":", "\"item_count_1047\":[\"i\",\"1\"],\"unused\":"));
            s = Screens(GameRun.RunIn(r.DataDir, "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickLotteryBtn", "wait 1",
                "tap LotteryUI_IOS.OnClickStartBtn", "wait 1", "show", "quit"));
            // With 20 uses and one ticket, the start is refused and the ticket stays at 1.
            Assert.Contains("TimesLimit: \"今天使用次数已用完\"", Panel(s[^1], "LotteryUI_IOS"));
            Assert.Contains("textLotteryTicket: \"1\"", Panel(s[^1], "LotteryUI_IOS"));
            Assert.Contains("今日次数已经用完，请明天再来", s[^1]);
        }

        [Fact]
        public void TheMenusServiceButtonsShowTheSupportPageAndItsCloseHidesIt()
        {
            // Both service buttons open the same ServiceUI, and one close removes it.
            string[] s = Screens(GameRun.Run(FromMenu("tap MainUI.ShowKefu", "wait 1", "show", "tap ServiceUI.OnClose", "tap MainUI.OpenKefu", "show",
                "tap ServiceUI.OnClose", "show")));
            Assert.Contains("\n  ServiceUI\n", s[^3]);
            Assert.Contains("\n  ServiceUI\n", s[^2]);
            Assert.DoesNotContain("ServiceUI", s[^1]);
        }

        [Fact]
        public void TheMenusGiftBoxShowsThePetGiftWhoseVideoAnswersNoVideoAndWhoseCloseComesAfterTheCountdown()
        {
            // The video tap shows the load-failure text and grants no reward. The close button is
            // hidden while the countdown shows 00:02 and appears after 4 s, and tapping it removes
            // the panel.
            string[] s = Screens(GameRun.Run(FromMenu("tap MainUI.OnGiftBox", "wait 1", "tap PetGiftUI.OnCLickGMGVideoBtn", "wait 1", "show",
                "wait 4", "show", "tap PetGiftUI.OnCloseClick", "show")));
            Assert.Contains("countDownText: \"00:02\"", Panel(s[^3], "PetGiftPanel"));
            Assert.DoesNotContain("btnClose", Panel(s[^3], "PetGiftPanel"));
            Assert.Contains("Text: \"视频未加载完毕或播放失败!\"", s[^3]);
            Assert.DoesNotContain("恭喜获得金翼天马", s[^3] + s[^2]);
            Assert.Contains("btnClose", Panel(s[^2], "PetGiftPanel"));
            Assert.DoesNotContain("PetGiftPanel", s[^1]);
        }

        [Fact]
        public void TheActivityPagesWheelShowsTheMenusWheelAndItsExchangeTradesPointsForItemsOnlyWhenThereAreEnough()
        {
            var dir = GameRun.NewDataDir();
            // A new data directory holding only 150 points makes the exchange page show 150.
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"ShakeScore\":[\"i\",\"150\"]}");
            string[] s = Screens(GameRun.RunIn(dir, FromMenu("tap MainUI.ShowActivity", "wait 1", "tap ActivityUI.ShowWheelPanel", "wait 1", "show",
                "tap LotteryModuleUI.OnClose", "tap ActivityUI.ShowExchangeCenter", "wait 1", "show", "tap ExchangeItem.OnExchangeClick", "show",
                "tap ExchangeItem.OnExchangeClick", "show")));
            Assert.Contains("labCanStartTimes: \"今天剩余次数:20\"", Panel(s[^4], "LotteryModuleUI"));
            string page = Panel(s[^3], "UIExchangeScorePanel");
            Assert.Contains("ScoreLab: \"150\"", page);
            // The eight-space indent ties each item's name to its price inside the item's block.
            Assert.Contains("NameLb: \"金币\"\n        NeedScoreLb: \"10积分\"", page);
            Assert.Contains("NameLb: \"雷娜\"\n        NeedScoreLb: \"100积分\"", page);
            // The first exchange takes 100 points for a role and leaves 50, so the second is
            // refused for lack of points.
            Assert.Contains("ScoreLab: \"50\"", Panel(s[^2], "UIExchangeScorePanel"));
            Assert.Contains("Text: \"成功兑换 雷娜×1\"", s[^2]);
            Assert.Contains("ScoreLab: \"50\"", Panel(s[^1], "UIExchangeScorePanel"));
            Assert.Contains("积分不足", s[^1]);
        }

        [Fact]
        public void RoleSelectsRedPacketsOpenTheirGameWhoseCaughtPacketsAndChestGoToTheInventory()
        {
            // The red-packet game gets 22 taps, each followed by a 1 s wait.
            var taps = Enumerable.Repeat(new[] { "tap UIRedPaperItem.OnClick", "wait 1" }, 22).SelectMany(t => t);
            string[] s = Screens(GameRun.Run(FromMenu(new[] { "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickRedPacketBtn", "wait 1", "show",
                "tap UIRedPaperPanel.OnClickStart", "tap UIRedPaperItem.OnClick", "tap UIRedPaperItem.OnClick", "tap UIRedPaperItem.OnClick", "wait 3" }
                .Concat(taps).Concat(new[] { "show", "tap UIRedPaperPanel.OnClose", "tap RoleUI.OnClose", "wait 1", "show" }).ToArray())));
            // The first game is free, with 10 plays left. Afterwards the reward is 1000 coins and
            // 5 diamonds, 9 plays are left, and the next costs 10000 coins.
            Assert.Contains("labPrice: \"本次抢红包免费\"", Panel(s[^3], "UIRedPaperPanel"));
            Assert.Contains("labCanStartTimes: \"今天剩余次数:10\"", Panel(s[^3], "UIRedPaperPanel"));
            Assert.Contains("Text: \"获得金币 x 1000 \\n 钻石 x 5\"", s[^2]);
            Assert.Contains("labCanStartTimes: \"今天剩余次数:9\"", Panel(s[^2], "UIRedPaperPanel"));
            Assert.Contains("labPrice: \"金币 x 10000\"", Panel(s[^2], "UIRedPaperPanel"));
            // Parses the quoted number on the first line of the last dump that starts with the
            // field name.
            int Count(string what) => int.Parse(s[^1].Split('\n').First(l => l.Trim().StartsWith(what)).Split('"')[1]);
            // Coins must exceed 1000 start plus the 1000 chest, so caught packets added more. The
            // dump is passed as the failure message.
            Assert.True(Count("textCoin:") > 1000 + 1000, s[^1]);
            Assert.True(Count("textDiamond:") >= 20 + 5, s[^1]);
        }

        // Exchanging a role the player owns turns the prize into 10000 coins.
        [Fact]
        public void TheExchangeOfAnOwnedRoleGivesCoins()
        {
            // Owning item 101 makes the 100-point exchange pay 10000 coins, so coins go from 1000
            // to 11000.
            var dir = GameRun.ReturningDir(",\"ShakeScore\":[\"i\",\"150\"],\"item_count_101\":[\"i\",\"1\"]");
            string[] s = Screens(GameRun.RunIn(dir, "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.ShowActivity", "wait 1",
                "tap ActivityUI.ShowExchangeCenter", "wait 1", "tap ExchangeItem.OnExchangeClick", "wait 1", "tap UIGetCoinPanel.OnConfirm", "wait 1",
                "tap UIExchangeTipsPanel.OnConfirm", "wait 1", "show", "quit"));
            Assert.Contains("Text: \"成功兑换10000金币\"", s[^1]);
            Assert.Equal(11000, GameRun.Values(s[^1], "textCoin")[0]);
        }

        // Exchanged again, the coins come when the tip is closed as when it is confirmed.
        [Fact]
        public void ASecondExchangeOfAnOwnedRoleGivesCoinsWhenItsTipIsClosed()
        {
            // With 300 points, two exchanges each pay 10000 coins: 1000 + 10000 + 10000 = 21000.
            var dir = GameRun.ReturningDir(",\"ShakeScore\":[\"i\",\"300\"],\"item_count_101\":[\"i\",\"1\"]");
            string[] s = Screens(GameRun.RunIn(dir, "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.ShowActivity", "wait 1",
                "tap ActivityUI.ShowExchangeCenter", "wait 1", "tap ExchangeItem.OnExchangeClick", "wait 1", "tap UIGetCoinPanel.OnConfirm", "wait 1",
                "tap UIExchangeTipsPanel.OnConfirm", "wait 1", "tap ExchangeItem.OnExchangeClick", "wait 1", "tap UIGetCoinPanel.OnConfirm", "wait 1",
                "tap UIExchangeTipsPanel.OnClose", "wait 1", "show", "quit"));
            Assert.Equal(21000, GameRun.Values(s[^1], "textCoin")[0]);
        }
    }
}
