// The run, from the start: role select sends the runner off, the HUD counts, the remote steers, pause,
// props from the inventory, death, revive with diamonds, the result and back to the menu for a new run.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts a game with Play, given a fragment of saved values and a script of steps,
    /// then reads numbers from the printed screens: Values gives one int per show of a label and
    /// Position one coordinate per show of an object, both in show order.
    /// </summary>
    public class RunTests
    {
        /// <summary>
        /// Two shows 4 s apart: the score must rise between them while the distance left to the pet
        /// egg must fall.
        /// </summary>
        [Fact]
        public void TheHudCountsAGrowingScoreAndDistance()
        {
            var r = Play("", "show", "wait 4", "show");
            int[] score = Values(r.Output, "textScoreNum"), eggLeft = Values(r.Output, "textPetEggDistance");
            Assert.True(score.Length == 2 && score[0] > 0 && score[1] > score[0], r.ToString());
            // The first show already comes after some running, so the egg distance must already be
            // below its starting value.
            Assert.True(eggLeft[1] < eggLeft[0] && eggLeft[0] < GameUIPetDistance, r.ToString());
        }
        /// <summary>
        /// The value the egg counter is checked to start below.
        /// </summary>
        const int GameUIPetDistance = 2800;

        [Fact]
        public void TheRemoteMovesTheRunnerBetweenLanesAndJumpsAndSlides()
        {
            // The Jump and Slide clips are read from the model's own line, since the clip is
            // printed with the model, not with Player.
            const string model = "Player/Player_100(Clone)";
            var r = Play("", "wait 4", "show Player", "key LeftArrow", "wait 0.5", "show Player",
                "key RightArrow", "wait 0.5", "key RightArrow", "wait 0.5", "show Player",
                "key UpArrow", "wait 0.2", "show Player", "show " + model, "wait 1.5", "key DownArrow", "wait 0.2", "show " + model);
            // Axis 0 is x and 1 is y; the four shows of Player come after the start, after left,
            // after the two rights and 0.2 s after up.
            float[] x = Position(r.Output, "Player", 0), y = Position(r.Output, "Player", 1);
            // The middle lane is at x 0, so one left press gives a negative x, and two right
            // presses from there pass the middle and give a positive x.
            Assert.True(x[0] == 0 && x[1] < 0 && x[2] > 0, r.ToString());
            Assert.True(y[3] > y[2], r.ToString());
            Assert.Contains(model + " position=", r.Output);
            Assert.Matches(Regex.Escape(model) + ".*playing=Jump", r.Output);
            Assert.Matches(Regex.Escape(model) + ".*playing=Slide", r.Output);
        }

        // Paused by a tap, the run stands still; the back key resumes it, and after a second pause so does the pause
        // screen's continue button.
        [Fact]
        public void PauseStopsTheRunAndTheBackKeyResumesIt()
        {
            // z gets six values: two taken 2 s apart in the first pause, one after the back key,
            // two in the second pause and one after continue.
            var r = Play("", "tap GameUI.OnClickPause", "wait 1", "show", "show Player", "wait 2", "show Player",
                "key Escape", "wait 2", "show Player", "show",
                "tap GameUI.OnClickPause", "wait 1", "show Player", "wait 2", "show Player",
                "tap PauseUI.OnClickContinue", "wait 2", "show Player", "show");
            float[] z = Position(r.Output, "Player", 2);
            // Splitting on UIRoot and skipping the part before the first screen leaves one entry
            // per full show, three here.
            string[] screens = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.Contains("  PauseUI", screens[0]);
            Assert.Equal(z[0], z[1]);
            Assert.True(z[2] > z[1], r.ToString());
            Assert.Contains("  GameUI", screens[1]);
            Assert.DoesNotContain("  PauseUI", screens[1]);
            Assert.Equal(z[3], z[4]);
            Assert.True(z[5] > z[4], r.ToString());
            Assert.Contains("  GameUI", screens[2]);
            Assert.DoesNotContain("  PauseUI", screens[2]);
        }

        [Fact]
        public void ThePropsOfTheInventoryAreUsedInTheRunAndLeaveIt()
        {
            // Two double coins bought before the run; the one magnet every new player has.
            var r = Play(",\"item_count_4\":[\"i\",\"2\"]", "show", "key Return", "wait 0.5", "key Return", "wait 0.5", "show");
            // After two presses of Return, each count has dropped by one.
            int[] dbl = Values(r.Output, "textDouble"), magnet = Values(r.Output, "textMagnet");
            Assert.Equal(new[] { 2, 1 }, dbl);
            Assert.Equal(new[] { 1, 0 }, magnet);
        }

        [Fact]
        public void CoinsMetOnTheRoadAreCollectedAndDoubledUnderDoubleCoins()
        {
            const string oneDouble = ",\"item_count_4\":[\"i\",\"1\"]";
            // Both runs last 22 s on the same road; only the second uses its double coin at 12 s.
            var plain = Play(oneDouble, "wait 22", "show");
            var doubled = Play(oneDouble, "wait 12", "key Return", "wait 10", "show");
            int coins = Values(plain.Output, "textGetCoinNum").Single();
            Assert.True(coins > 0, plain.ToString());
            // Doubled coins are twice the plain count, and the score gap equals the plain count,
            // so each coin adds one point: 30 plain coins would show 60 and a score 30 higher.
            Assert.Equal(2 * coins, Values(doubled.Output, "textGetCoinNum").Single());
            Assert.Equal(coins, Values(doubled.Output, "textScoreNum").Single() - Values(plain.Output, "textScoreNum").Single());
        }

        [Fact]
        public void DeathReviveWithDiamondsResultAndANewRunFromTheMenu()
        {
            // The runner dies at about 30 s, is revived, dies again, refuses the second revive,
            // reaches the result, goes back to the menu and starts a new endless run.
            var r = Play("", "wait 30", "show", "tap ResurrectionUI.OnClickContinue", "wait 2", "show", "show Player",
                "wait 45", "show", "tap ResurrectionUI.OnClose", "wait 1", "show",
                "tap ResultUI.OnClickBack", "wait 2", "show",
                "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 14", "show");
            // Six shows give six screens, indexed in script order.
            string[] screens = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.Contains("  ResurrectionUI", screens[0]);
            Assert.Contains("  GameUI", screens[1]);
            Assert.Contains("  ResurrectionUI", screens[2]);
            Assert.Contains("  ResultUI", screens[3]);
            Assert.DoesNotContain("  GameUI", screens[4]);
            Assert.Contains("  GameUI", screens[5]);
            int score = Values(screens[3], "textScore").Single(), best = Values(screens[3], "textBestScore").Single();
            // A new player has no earlier best, so the best equals this run's score.
            Assert.True(score > 0 && best == score, r.ToString());
            // The game over's play log reaches the SDK with the run's score.
            Assert.Matches("GameOverLog win=False .* score=" + score + " ", r.Errors);

            // Kept in the saved values: 10 of the 20 diamonds spent on the revive, the coins, the best score.
            var saved = GameRun.Saved(r.DataDir);
            // Saved counts are stored encoded and are read back through MD5Code.Decode.
            Assert.Equal("10", MD5Code.Decode(saved["item_count_1"][1]));
            // Saved coins are the 1000 a new player starts with plus the coins shown on the
            // result.
            Assert.Equal((1000 + Values(screens[3], "textCoin").Single()).ToString(), MD5Code.Decode(saved["item_count_2"][1]));
            Assert.Equal(score.ToString(), MD5Code.Decode(saved["HighScore"][1]));
        }
    }
}
