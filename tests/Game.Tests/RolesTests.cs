// The modes' role select (RolesUI) and the screens its buttons open, driven as a player reaches them.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class RolesTests
    {
        static readonly string[] ToRoleSelect = { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip",
            "tap MainUI.StartGame StartGame_1", "wait 3", "tap DailyLoginPanel.OnClose" };

        // The kill-the-beast screen: each hit of the red button takes one health point off the beast, and the
        // beast's health is kept for the next visit.
        [Fact]
        public void HitsOnTheBeastLowerItsKeptHealth()
        {
            var r = GameRun.Run(ToRoleSelect.Concat(new[] { "tap RolesUI.ShowKillBeastPanel", "wait 4" })
                .Concat(Enumerable.Repeat(new[] { "tap UIKillBeastPanel.OnRedBtnClick", "wait 0.2" }, 3).SelectMany(x => x))
                .Concat(new[] { "show" }).ToArray());
            Assert.Contains("BeastName: \"哥莫拉\"", r.Output);
            Assert.Contains("HealthLabel: \"97/100\"", r.Output);

            var again = GameRun.RunIn(r.DataDir, "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_1", "wait 3",
                "tap RolesUI.ShowKillBeastPanel", "wait 1", "show");
            Assert.Contains("HealthLabel: \"97/100\"", again.Output);
        }

        // Browsing the roles: the next one shows its name, level, price and model; the previous one comes back.
        // (ResetClick stands for the end of the panel's tween, which the prefab wires to it.)
        [Fact]
        public void NextAndPreviousBrowseTheRoles()
        {
            var r = GameRun.Run(ToRoleSelect.Concat(new[] { "tap RolesUI.ResetClick", "tap RolesUI.NextBtnClick", "wait 1", "show",
                "tap RolesUI.ResetClick", "tap RolesUI.PreBtnClick", "wait 1", "show" }).ToArray());
            string[] s = r.Output.Split("\nUIRoot\n");
            Assert.Contains("labTitle: \"雷娜\"", s[^2]);
            Assert.Contains("labLevel: \"LV.0\"", s[^2]);
            Assert.Contains("labPrice: \"60\"", s[^2]);
            Assert.Contains("Player_101(Clone)", s[^2]);
            Assert.Contains("labTitle: \"鲁班七号\"", s[^1]);
        }

        // Browsing on before the last model came in shows the role browsed to, alone on the boat.
        [Fact]
        public void BrowsingOnQuicklyLeavesTheShownRolesModelOnTheBoat()
        {
            var r = GameRun.Run(ToRoleSelect.Concat(new[] { "tap RolesUI.ResetClick", "tap RolesUI.NextBtnClick", "wait 0.5",
                "tap RolesUI.ResetClick", "tap RolesUI.NextBtnClick", "wait 3", "show" }).ToArray());
            string boat = string.Join("\n", r.Output.Split('\n').SkipWhile(l => l != "  Boat").Skip(1).TakeWhile(l => l.StartsWith("    ")));
            Assert.Contains("labTitle: \"熊二\"", r.Output);
            Assert.Contains("Player_102(Clone)", boat);
            Assert.DoesNotContain("Player_101(Clone)", boat);
        }
    }
}
