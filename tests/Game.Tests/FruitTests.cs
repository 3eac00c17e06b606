// The fruits: scene 2's road carries coin rows (ObjectUtil), whose every slot raises JewelManager's counters; once a counter
// reaches its threshold (drawn between 300 and 320 slots, 450 and 500, 700 and 720) the slot takes that fruit instead of a coin.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class FruitTests
    {
        [Fact]
        public void SceneTwosCoinRowsTakeTheFruitsAsTheCountersGoOnAndThePineappleTouchedScores()
        {
            // The boss's run (BossTests) into scene 2, whose roads follow one another with the dribble between them; the runner
            // steps into the right lane on the road whose row ends in the pineapple (and, one slot on, the new pineapple).
            var lines = new System.Collections.Generic.List<string>(GameRun.PastTheBoss) { "wait 178", "key RightArrow", "wait 5" };
            for (int i = 0; i < 12; i++) lines.AddRange(new[] { "wait 0.5", "show Player", "show pineapplePrefab(Clone)", "show pineapplePrefabNew(Clone)", "show" });
            // Back from the football road, he keeps to the right lane and runs on while the later roads are laid.
            lines.Add("wait 25");
            for (int i = 0; i < 12; i++) lines.AddRange(new[] { "wait 20", "show bananaPrefab(Clone)", "show strawberryPrefabNew(Clone)", "show lollipopPrefab(Clone)", "show orangePrefabNew(Clone)", "show Player" });
            var r = GameRun.Play(",\"PlayEndlessTimer\":[\"i\",\"3\"]", lines.ToArray());
            var steps = r.Output.Split("Player position=").Skip(1).Take(12).ToArray();
            Assert.True(steps.Length == 12, r.ToString());
            float[] x = GameRun.Position(r.Output, "Player", 0), z = GameRun.Position(r.Output, "Player", 2);
            float[] fruitZ = GameRun.Position(r.Output, "pineapplePrefab(Clone)", 2);
            // The pineapple (ScoreProp, type 0) and the new one lie on scene 2's road, in the right lane, ahead of the runner.
            Assert.Matches("\nRoad_2_1_[0-9.]+/pineapplePrefab\\(Clone\\) position=\\(1, 1, ", "\n" + steps[0]);
            Assert.Matches("\nRoad_2_1_[0-9.]+/pineapplePrefabNew\\(Clone\\) position=\\(1, 1, ", "\n" + steps[0]);
            Assert.True(x[0] == 1 && z[0] < fruitZ[0], steps[0]);
            // He runs into them: both are gone and the score takes the pineapple's 500 (the new one scores nothing).
            int met = System.Array.FindIndex(steps, s => s.Contains("pineapplePrefab(Clone): not found"));
            Assert.True(met > 1 && steps[met].Contains("pineapplePrefabNew(Clone): not found") && z[met] > fruitZ[0], r.ToString());
            int[] score = steps.Select(s => GameRun.Values(s, "textScoreNum").Single()).ToArray();
            Assert.InRange(score[met] - score[met - 1], 500, 510);
            Assert.InRange(score[met - 1] - score[met - 2], 0, 10);
            // As the counters go on, later roads take the banana and the strawberry, then the lollipop and the orange.
            var later = Regex.Split(r.Output, "(?m)^(?=(?:\\S*/)?bananaPrefab\\(Clone\\))").Skip(1).ToArray();
            int First(string fruit) => System.Array.FindIndex(later, s => Regex.IsMatch(s, "(?m)^Road_2_1_[0-9.]+/" + Regex.Escape(fruit) + "\\(Clone\\) position=\\(1, 1, "));
            Assert.True(later.Length == 12 && First("bananaPrefab") >= 0 && First("strawberryPrefabNew") == First("bananaPrefab"), r.ToString());
            Assert.True(First("lollipopPrefab") > First("bananaPrefab") && First("orangePrefabNew") == First("lollipopPrefab"), r.ToString());
            // He takes the orange: after the Titan (base speed 80) it speeds him up to 8 a frame, through the next ball, the
            // football road and back, and the roads still chain: he runs on.
            float y = GameRun.Position(r.Output, "Player", 1).Last();
            Assert.True(later[^1].Contains("orangePrefabNew(Clone): not found") && (y == 0 || y == 5000), r.ToString());
            Assert.DoesNotContain("Exception", r.Errors);
        }
    }
}
