// The runs that the modes' role select (RolesUI) starts: difficulty first, then the run, death, result and the menu.
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class ModeRunTests
    {
        // Normal mode: closing the difficulty choice only sets it, the start button then starts; the endless
        // modes start from the choice.
        [Theory]
        [InlineData(1, "StartGame", true)]
        [InlineData(5, "EnterEndless", false)]
        [InlineData(6, "EnterTowerEndless", false)]
        public void AModeChoosesADifficultyThenRunsToTheResultAndBackToTheMenu(int mode, string start, bool startAgain)
        {
            var dir = GameRun.ReturningDir("");
            var lines = new[] { "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_" + mode, "wait 3",
                "tap DailyLoginPanel.OnClose", "tap RolesUI." + start, "wait 1", "show", "tap DifficultyChoice.SetDifficult",
                "tap DifficultyChoice.Close", "wait 1" }
                .Concat(startAgain ? new[] { "tap RolesUI." + start } : new string[0])
                .Concat(new[] { "wait 14", "show", "wait 30", "show", "tap ResurrectionUI.OnClose", "wait 1", "show",
                    "tap ResultUI.OnClickBack", "wait 2", "show", "quit" }).ToArray();
            var r = GameRun.RunIn(dir, lines);
            string[] screens = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.Contains("  DifficultyChoicePanel", screens[0]);
            Assert.Contains("  GameUI", screens[1]);
            Assert.DoesNotContain("  RolesPanel", screens[1]);
            Assert.Contains("  ResurrectionUI", screens[2]);
            Assert.Contains("  ResultUI", screens[3]);
            Assert.Matches("textScore: \"[1-9]", screens[3]);
            Assert.Contains("  MainUI", screens[4]);
        }
    }
}
