// The dribble in the endless run: scene 2's road, which follows the boss, carries the ball (BallControl, the dribble mode);
// its touch opens the football road of MapManager's dribbleMapRandom (its table, Resources/Map/dribbleMapRandom.json),
// 5000 above the main road, whose EndWorldCup trigger brings the runner back where he left.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class DribbleTests
    {
        [Fact]
        public void SceneTwosRoadCarriesTheBallWhoseTouchOpensTheFootballRoadAndItsEndBringsTheRunnerBack()
        {
            // The boss's run (BossTests): the right lane, the keyboard's A away from the first bomb; the runner beats the
            // boss in the middle lane and comes to scene 2's roads.
            var lines = new System.Collections.Generic.List<string>(GameRun.PastTheBoss);
            for (int i = 0; i < 40; i++) lines.AddRange(new[] { "wait 1", "show Player", "show Road_2_2" });
            lines.Add("show");
            var r = GameRun.Play(",\"PlayEndlessTimer\":[\"i\",\"3\"]", lines.ToArray());
            float[] y = GameRun.Position(r.Output, "Player", 1), z = GameRun.Position(r.Output, "Player", 2);
            float[] roadY = GameRun.Position(r.Output, "Road_2_2", 1), roadZ = GameRun.Position(r.Output, "Road_2_2", 2);
            Assert.True(y.Length == 40 && roadY.Length == 40, r.ToString());
            // Scene 2's road carries the ball.
            var tree = r.Output.Substring(r.Output.LastIndexOf("UIRoot\n"));
            Assert.Matches("\nRoad_2_1_[0-9.]+\n(  .*\n)*  Ball\n", tree);
            // Its touch takes the runner onto the football road (the pooled Road_2_2, waiting in the pool before), 5000
            // above the main road, 50 past its start and 30 up; he lands on it and runs along it.
            int on = System.Array.FindIndex(y, v => v > 4000);
            Assert.True(on > 0 && y[on - 1] == 0 && roadY[on - 1] == 1000, r.ToString());
            Assert.True(roadY[on] == 5000 && z[on] > roadZ[on] + 40 && y[on] > 5020, r.ToString());
            Assert.True(y[on + 3] == 5000 && z[on + 10] > z[on + 3] + 50, r.ToString());
            // Its EndWorldCup trigger brings him back to the main road where he left it (the football road goes back to the
            // pool) and he runs on.
            int back = System.Array.FindIndex(y, on, v => v < 100);
            Assert.True(back > on + 10 && roadY[back] == 1000 && z[back] < roadZ[on] + 20 && z[back] > z[on - 1], r.ToString());
            Assert.True(y.Last() == 0 && z.Last() > z[back] + 20, r.ToString());
            Assert.DoesNotContain("Exception", r.Errors);
        }
    }
}
