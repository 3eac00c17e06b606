// The football run's power meter (GameUI's prefab data in Resources/Views/GameUI.json); the endless run's HUD: a prop button with none in stock opens the shop over the paused run; closing it resumes the run.
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class InRunTests
    {
        [Fact]
        public void TheFootballRunsPowerMeterShowsTheLevelsShotChances()
        {
            var r = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap RoleUI.OnClickStartGame", "wait 3", "show", "quit");
            Assert.Contains("m_requireNum: \"目标进球数：0 / 2\"", r.Output);
            Assert.Contains("      m_tips0: \"10%\"\n      m_tips1: \"90%\"\n      m_tips2: \"50%\"", r.Output);
            Assert.DoesNotContain("UIPowerMeter", r.Errors);
        }

        [Fact]
        public void AnEmptyPropButtonOpensTheShopOverThePausedRunAndClosingItResumes()
        {
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"isGuide\":[\"i\",\"1\"],\"isAgreePrivacy\":[\"i\",\"1\"]}");
            var r = GameRun.RunIn(dir, "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 14",
                "tap GameUI.OnClickDoubleCoin", "wait 1", "show", "show Player", "wait 2", "show Player", "tap ShopUI.OnClose", "wait 2", "show Player", "quit");
            Assert.Contains("  ShopUI", r.Output);
            var z = Regex.Matches(r.Output, @"^Player position=\([^,]*, [^,]*, ([^)]*)\)", RegexOptions.Multiline);
            Assert.True(z.Count == 3 && z[0].Groups[1].Value == z[1].Groups[1].Value && z[2].Groups[1].Value != z[1].Groups[1].Value, r.ToString());
        }
    }
}
