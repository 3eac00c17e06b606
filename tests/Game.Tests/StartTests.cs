// The start: the program boots scene 0 and prints it.
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void ShowPrintsTheBootScene()
        {
            var r = GameRun.Run("show", "wait 2", "show", "quit");
            Assert.Equal(0, r.ExitCode);
            var lines = r.Output.Split('\n');
            Assert.Contains("UIRoot", lines[0]);
            Assert.True(r.Output.Split("UIRoot").Length >= 3, r.ToString());
        }
    }
}
