// The football run: the power meter (GameUI's prefab data in Resources/Views/GameUI.json), a touch shoots, the goals count, the result; the endless run's HUD: a prop button with none in stock opens the shop over the paused run; closing it resumes the run.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class InRunTests
    {
        [Fact]
        public void TheFootballRunShootsOnATouchCountsTheGoalsAndEndsWithItsResult()
        {
            // The first shot is the tutorial's (the meter stops at its middle, a touch scores); then a round a touch on the meter, up to the five chances.
            var lines = new List<string> { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap RoleUI.OnClickStartGame", "wait 4", "show", "tap", "wait 3", "show" };
            for (int i = 0; i < 4; i++) lines.AddRange(new[] { "tap ShootPenalty.GameOver", "wait 1", "tap", "wait 3", "show" });
            lines.AddRange(new[] { "show", "tap WorldCupResultUI.OnClickBackMenu", "wait 1", "show", "quit" });
            var r = GameRun.Run(lines.ToArray());
            var shows = ("\n" + r.Output).Split("\nUIRoot\n");
            Assert.True(shows.Length == 9, r.ToString());
            Assert.Contains("    m_powerMeter\n      m_engerImage\n      m_scroll\n      GuideFinger\n      m_tips0: \"10%\"\n      m_tips1: \"90%\"", shows[1]);
            Assert.Contains("m_requireNum: \"目标进球数：1 / 2\"", shows[2]);
            Assert.DoesNotContain("m_powerMeter", shows[2]);
            bool won = r.Output.Contains("m_requireNum: \"目标进球数：2 / 2\"");
            Assert.Matches("  WorldCupResultUI\n    " + (won ? "objWinUI" : "objLoseUI"), shows[7]);
            Assert.DoesNotContain("GameUI", shows[7]);
            Assert.Contains("  RoleUI\n", shows[8]);
            Assert.DoesNotContain("WorldCupResultUI", shows[8]);
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void AnEmptyPropButtonOpensTheShopOverThePausedRunAndClosingItResumes()
        {
            var dir = GameRun.ReturningDir("");
            var r = GameRun.RunIn(dir, "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 14",
                "tap GameUI.OnClickDoubleCoin", "wait 1", "show", "show Player", "wait 2", "show Player", "tap ShopUI.OnClose", "wait 2", "show Player", "quit");
            Assert.Contains("  ShopUI", r.Output);
            var z = Regex.Matches(r.Output, @"^Player position=\([^,]*, [^,]*, ([^)]*)\)", RegexOptions.Multiline);
            Assert.True(z.Count == 3 && z[0].Groups[1].Value == z[1].Groups[1].Value && z[2].Groups[1].Value != z[1].Groups[1].Value, r.ToString());
        }
    }
}
