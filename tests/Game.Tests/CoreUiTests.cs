// Core UI services from the start: panels opened by name and closed by the remote, tips, the saved sound switch.
using Xunit;

namespace Game.Tests
{
    public class CoreUiTests
    {
        [Fact]
        public void PanelOpensByNameAndEscapeClosesIt()
        {
            var r = GameRun.Run("tap UIManager.ShowPanel currentUI/RatingUI", "show", "key Escape", "show", "quit");
            var shows = r.Output.Split("UIRoot\n");
            Assert.True(shows.Length == 3, r.ToString());
            Assert.Contains("  RatingUI", shows[1]);
            Assert.DoesNotContain("RatingUI", shows[2]);
        }

        [Fact]
        public void TipShowsForAWhile()
        {
            var r = GameRun.Run("tap UIManager.showAlertTip 金币不足", "show", "wait 3", "show", "quit");
            var shows = r.Output.Split("UIRoot\n");
            Assert.Contains("  Tip\n    Text: \"金币不足\"", shows[1].Replace("\r", ""));
            Assert.DoesNotContain("金币不足", shows[2]);
        }

        [Fact]
        public void SoundSwitchSurvivesRestart()
        {
            var first = GameRun.Run("tap MusicManager.PlayMenuBGM", "show UIRoot", "tap MusicManager.Toogle", "show UIRoot", "quit");
            var lines = first.Output.Split('\n');
            Assert.Contains("playing=sound MenuBGM", lines[0]);
            Assert.DoesNotContain("playing", lines[1]);
            var again = GameRun.RunIn(first.DataDir, "tap MusicManager.PlayMenuBGM", "show UIRoot", "quit");
            Assert.DoesNotContain("playing", again.Output);
        }
    }
}
