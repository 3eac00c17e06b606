// The boss: after scene 1's roads the map table's later scene makes MapManager chain the boss's roads (AssetManager's
// BossMapList), whose trigger starts the forest boss (BossManager, BossControl); it drops its bombs in the runner's lane
// until one of them ends the fight with the runner's death.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class BossTests
    {
        const string Model = "Player/Player_100(Clone)";

        [Fact]
        public void TheForestBossComesAfterSceneOnesRoadsDropsItsBombsInTheRunnersLaneAndTheFightEndsWithTheRunnersDeath()
        {
            // A returning player whose rope and swim tutorials are done keeps to the right lane through scene 1's roads.
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"),
                "{\"isGuide\":[\"i\",\"1\"],\"isAgreePrivacy\":[\"i\",\"1\"],\"PlayEndlessTimer\":[\"i\",\"3\"]}");
            var lines = new List<string> { "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame",
                "wait 14", "key RightArrow", "wait 80" };
            for (int i = 0; i < 20; i++) lines.AddRange(new[] { "wait 2", "show", "show BossFly(Clone)", "show " + Model, "show BossBomb(Clone)" });
            var r = GameRun.RunIn(dir, lines.ToArray());
            var s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.True(s.Length == 20, r.ToString());
            // Scene 1's last road (Road_1_8) comes before the boss's start road, whose trigger starts the boss.
            Assert.Contains("进入新路段：Road_1_8", r.Errors);
            int roads = System.Array.FindIndex(s, x => x.Contains("\nBoss_1_1(Clone)_"));
            Assert.True(roads > 0, r.ToString());
            Assert.Contains(s.Take(roads + 1), x => x.Contains("\nRoad_1_8_"));
            Assert.DoesNotContain("BossFly(Clone) position=", s[roads]);
            int boss = System.Array.FindIndex(s, roads, x => x.Contains("BossFly(Clone) position="));
            Assert.True(boss > roads, r.ToString());
            // The boss keeps 40 above the road, ahead of the runner; the boss road's trigger sets the fight's mode.
            var at = Regex.Match(s[boss], @"BossFly\(Clone\) position=\(0, 40, ([0-9.]+)\)");
            var runner = Regex.Match(s[boss], Regex.Escape(Model) + @" position=\(1, 0, ([0-9.]+)\)");
            Assert.True(at.Success && runner.Success, s[boss]);
            Assert.True(float.Parse(at.Groups[1].Value) > float.Parse(runner.Groups[1].Value) + 100, s[boss]);
            Assert.Contains("ChangeGameMode:BossShanFight", r.Errors);
            // It drops its bombs in the runner's (right) lane; one of them meets the runner, who dies by it (its spark):
            // the fight ends with the run, on the revive offer.
            Assert.Contains(s.Skip(boss), x => x.Contains("/BossBomb(Clone) position=(1, "));
            int end = System.Array.FindIndex(s, boss, x => x.Contains("\nbombSpark(Clone)\n"));
            Assert.True(end >= boss, r.ToString());
            Assert.Contains("  ResurrectionUI\n", s.Last());
            Assert.DoesNotContain("playing=Run", s.Last());
            Assert.DoesNotContain("Exception", r.Errors);
        }
    }
}
