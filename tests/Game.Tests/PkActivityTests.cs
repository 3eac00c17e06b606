// The PK activity from role select (mode 3) online: the activity server's stand-in answers the player's own row
// from what the game sent it, the VS page shows that row and the PK run starts.
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class PkActivityTests
    {
        [Fact]
        public void TheVsPageShowsThePlayersOwnRowAndThePkRunStarts()
        {
            var dir = GameRun.ReturningDir("");
            File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), "{\"uid\":\"77\",\"nickName\":\"小熊\",\"internet\":true}");
            // A run's score reaches the server with its game-over log.
            var run = GameRun.RunIn(dir, "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 44",
                "tap ResurrectionUI.OnClose", "wait 1", "show");
            Assert.Contains("  ResultUI\n", run.Output);

            var r = GameRun.RunIn(dir, "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_3", "wait 3", "tap DailyLoginPanel.OnClose",
                "tap RolesUI.StartGame", "wait 1", "tap DifficultyChoice.Close", "wait 1", "tap RolesUI.StartGame", "wait 1", "show", "wait 14", "show");
            var shows = r.Output.Split("\nUIRoot\n");
            Assert.Contains("  ActivityVSPanel\n    labName: \"小熊\"\n    labAttack: \"100\"\n    labRank: \"1\"", shows[0]);
            Assert.DoesNotContain("ActivityVSPanel", shows[1]);
            Assert.Contains("  GameUI\n", shows[1]);
            Assert.DoesNotContain("Exception", r.Errors);
        }
    }
}
