// A run's result as the saved values and the bonuses make it: the day's local rank and the score bonus of shoes.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class RunResultTests
    {
        // An endless run from the menu that ends in its result (the runner dies after about 30 s, the revive is refused).
        static GameRun.Result RunToResult(string prefs)
        {
            var dir = GameRun.ReturningDir(",\"DATACONVERT\":[\"i\",\"1\"]" + prefs);
            return GameRun.RunIn(dir, "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 44",
                "tap ResurrectionUI.OnClose", "wait 1", "show");
        }

        static int Score(GameRun.Result r) => int.Parse(Regex.Match(r.Output, "textScore: \"(\\d+)\"").Groups[1].Value);

        static string Saved(GameRun.Result r, string key) => GameRun.Saved(r.DataDir)[key][1];

        // Today's best (99999) stays first; the run's lower score goes second, not above it.
        [Fact]
        public void ALowerScoreIsRankedBelowTodaysBest()
        {
            var r = RunToResult(",\"rank1\":[\"s\",\"100_0_99999_" + DateTime.Now.Day + "\"]");
            int score = Score(r);
            Assert.True(score > 0 && score < 99999, r.ToString());
            Assert.Equal("100_0_99999_" + DateTime.Now.Day, Saved(r, "rank1"));
            Assert.Equal(score.ToString(), Saved(r, "rank2").Split('_')[2]);
        }

        // The role's shoes at level 3 give 15% more score (0.05 + 2 x 0.05) at the result than the same run without them.
        [Fact]
        public void ShoesRaiseTheResultScoreByTheirBonus()
        {
            int plain = Score(RunToResult(""));
            int shod = Score(RunToResult(",\"item_count_1500\":[\"i\",\"1\"],\"item_level_1500\":[\"i\",\"3\"]"));
            Assert.InRange(shod, plain * 115 / 100, (plain + 1) * 115 / 100);
        }

        // The role level's bonus, as the role table gives it per level: none at level 1, 30% more coins and prop time at
        // level 4, no score.
        [Fact]
        public void TheRoleLevelGivesItsCoinAndPropTimeBonus()
        {
            var items = GameRun.Items;
            int was = items.GetItem(100).Level;
            try
            {
                items.UpgradeItemTo(100, 1);
                Assert.Equal(0f, AdditionManager.instance.GetAddition(AdditionType.金币));
                items.UpgradeItemTo(100, 4);
                Assert.Equal(0.3f, AdditionManager.instance.GetAddition(AdditionType.金币), 3);
                Assert.Equal(0.3f, AdditionManager.instance.GetAddition(AdditionType.吸铁石时间), 3);
                Assert.Equal(0f, AdditionManager.instance.GetAddition(AdditionType.积分));
            }
            finally { items.UpgradeItemTo(100, was); }
        }

        // Dead with no diamonds, the revive's 确定 on 钻石不足 asks billing for its charge (20), which answers unpaid: no revive.
        [Fact]
        public void ARevivePaidWithMoneyGoesToBillingWhichAnswersUnpaid()
        {
            var r = GameRun.Play(",\"DATACONVERT\":[\"i\",\"1\"],\"item_count_1\":[\"i\",\"0\"]", "wait 30", "tap ResurrectionUI.OnClickContinue",
                "wait 1", "tap Dialog/Confirm", "wait 1", "show");
            Assert.Contains("DoCharge index=20 ", File.ReadAllText(Path.Combine(r.DataDir, "gmgsdk.log")));
            Assert.Contains("Text: \"支付未完成，未扣款\"", r.Output);
            Assert.Contains("  ResurrectionUI", r.Output);
        }
    }
}
