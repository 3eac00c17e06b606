// The World Cup from role select: the kit gift goes to billing, a won round pays its reward and the next match
// counts its goals and chances anew, a refused re-entry payment lets the re-entry countdown run on,
// and a second lost match counts its own re-entry down.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class WorldCupTests
    {
        static string Seed(string prefs)
        {
            var dir = GameRun.ReturningDir(",\"DATACONVERT\":[\"i\",\"1\"]" + prefs);
            return dir;
        }

        // From the menu into a match of the World Cup, entered with a ticket.
        static readonly string[] ToMatch = { "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartGameWorldCup", "wait 1",
            "tap WorldCupUI.OnClickStartGameWorldCup", "wait 8" };

        // The shots of a match, up to its five chances: a touch on the power meter `aim` seconds into the dribble, the
        // round's cheer ended. Touches after the match has ended fall on its result screen.
        static IEnumerable<string> Shots(double aim) =>
            Enumerable.Range(0, 5).SelectMany(i => new[] { "wait " + aim.ToString(System.Globalization.CultureInfo.InvariantCulture), "tap", "wait 3", "show", "tap ShootPenalty.GameOver", "wait 1" });

        static string[] Huds(string[] shows) => shows.Where(s => s.Contains("m_requireNum")).ToArray();

        [Fact]
        public void TheKitGiftGoesToBillingWhichAnswersUnpaid()
        {
            var r = GameRun.RunIn(Seed(""), "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartGameWorldCup", "wait 1",
                "tap GiftWorldCupRoleUI.OnClickBuyRoleGiftBtn", "wait 0.5", "show", "tap PayConfirmDialog.OnClickOK", "wait 1", "show");
            Assert.Contains("textMessage: \"是否花费30元购买球服礼包?\"", r.Output);
            Assert.Contains("DoCharge index=324 item=324", File.ReadAllText(Path.Combine(r.DataDir, "gmgsdk.log")));
            Assert.Contains("  GiftWorldCupRoleUI", r.Output.Split("\nUIRoot\n").Last());
            Assert.False(GameRun.Saved(r.DataDir).ContainsKey("item_count_1100"));
            Assert.DoesNotContain("Exception", r.Errors);
        }

        // The quarter-final's first shot is the guide's, which scores; well-aimed shots bring the second goal that wins it. The
        // chances left count down shot by shot, the win pays the round's reward (300 coins, 5 diamonds), and the semi-final
        // starts at 0 of its 3 goals with all its chances.
        [Fact]
        public void AWonRoundPaysItsRewardAndTheNextMatchCountsAnew()
        {
            var lines = ToMatch.Concat(Shots(0.4)).Concat(new[] { "show", "tap WorldCupResultUI.OnClickBackMenu", "wait 1",
                "tap RoleUI.OnClickStartGameWorldCup", "wait 1", "tap WorldCupUI.OnClickStartGameWorldCup", "wait 8", "show" });
            var r = GameRun.RunIn(Seed(",\"item_count_1048\":[\"i\",\"2\"],\"item_count_2\":[\"i\",\"1000\"],\"item_count_1\":[\"i\",\"20\"]"), lines.ToArray());
            var shows = r.Output.Split("\nUIRoot\n");
            var first = Huds(shows.Take(shows.Length - 1).ToArray());
            Assert.Contains("m_shootTime: \"还有4次机会\"\n    m_requireNum: \"目标进球数：1 / 2\"", first[0]);
            for (int i = 1; i < first.Length; i++) Assert.Contains("m_shootTime: \"还有" + (4 - i) + "次机会\"", first[i]);
            Assert.Contains("目标进球数：2 / 2", first.Last());
            Assert.Contains("objWinUI", shows[^2]);
            Assert.Contains("m_Coin: \"300\"\n    m_Diamond: \"5\"", shows[^2]);
            Assert.Contains("m_shootTime: \"还有4次机会\"\n    m_requireNum: \"目标进球数：0 / 3\"", shows[^1]);
            var saved = GameRun.Saved(r.DataDir);
            Assert.Equal("1300", MD5Code.Decode(saved["item_count_2"][1]));
            Assert.Equal("25", MD5Code.Decode(saved["item_count_1"][1]));
        }

        // The final needs 4 goals of 5, and shots from the meter's low end seldom score: the lost match's re-entry costs 10
        // diamonds; with none, billing is offered for them and answers unpaid, and the re-entry countdown, stopped while the
        // payment was pending, runs on.
        [Fact]
        public void ARefusedReentryPaymentLetsTheCountdownRunOn()
        {
            var lines = ToMatch.Concat(Shots(1.35)).Concat(new[] { "show", "tap WorldCupResultUI.OnClickResrrection", "wait 1", "show",
                "tap PayConfirmDialog.OnClickOK", "wait 3", "show" });
            var r = GameRun.RunIn(Seed(",\"item_count_1048\":[\"i\",\"1\"],\"item_count_1\":[\"i\",\"0\"],\"ShootGoalTutorial\":[\"i\",\"0\"]," +
                "\"WorldCupTutorial\":[\"i\",\"0\"],\"WorldCupPromotionLevel\":[\"i\",\"2\"],\"WorldCupSemiPlayerList\":[\"s\",\"" + MD5Code.Encode("中国_巴西_德国_法国") +
                "\"],\"WorldCupFinalPlayerList\":[\"s\",\"" + MD5Code.Encode("中国_巴西") + "\"]"), lines.ToArray());
            var shows = r.Output.Split("\nUIRoot\n").TakeLast(3).ToArray();
            Assert.Contains("objLoseUI", shows[0]);
            string left = System.Text.RegularExpressions.Regex.Match(shows[0], "countDownText: \"00:(\\d+)\"").Groups[1].Value;
            Assert.Contains("Text: \"钻石不足，需要10\"", shows[1]);
            Assert.Contains("countDownText: \"00:" + left + "\"", shows[1]);
            Assert.Contains("countDownText: \"00:" + (int.Parse(left) - 3) + "\"", shows[2]);
            Assert.Contains("DoCharge index=1 ", File.ReadAllText(Path.Combine(r.DataDir, "gmgsdk.log")));
        }

        // A lost final's re-entry countdown runs out and the cup starts anew; the quarter-final is won and the semi-final
        // lost: that loss's re-entry countdown runs too.
        [Fact]
        public void ASecondLostMatchCountsItsReentryDown()
        {
            var lines = ToMatch.Concat(Shots(1.35)).Concat(new[] { "wait 31", "tap WorldCupUI.OnClickStartGameWorldCup", "wait 8" }).Concat(Shots(0.4))
                .Concat(new[] { "tap WorldCupResultUI.OnClickBackMenu", "wait 1", "tap RoleUI.OnClickStartGameWorldCup", "wait 1",
                    "tap WorldCupUI.OnClickStartGameWorldCup", "wait 8" }).Concat(Shots(0.7)).Concat(new[] { "show", "wait 3", "show" });
            var r = GameRun.RunIn(Seed(",\"item_count_1048\":[\"i\",\"3\"],\"item_count_1\":[\"i\",\"0\"],\"ShootGoalTutorial\":[\"i\",\"0\"]," +
                "\"WorldCupTutorial\":[\"i\",\"0\"],\"WorldCupPromotionLevel\":[\"i\",\"2\"],\"WorldCupSemiPlayerList\":[\"s\",\"" + MD5Code.Encode("中国_巴西_德国_法国") +
                "\"],\"WorldCupFinalPlayerList\":[\"s\",\"" + MD5Code.Encode("中国_巴西") + "\"]"), lines.ToArray());
            var shows = r.Output.Split("\nUIRoot\n").TakeLast(2).ToArray();
            Assert.Contains("objLoseUI", shows[0]);
            int left = int.Parse(System.Text.RegularExpressions.Regex.Match(shows[0], "countDownText: \"00:(\\d+)\"").Groups[1].Value);
            Assert.True(left > 20, shows[0]);
            Assert.Contains("countDownText: \"00:" + (left - 3) + "\"", shows[1]);
        }
    }
}
