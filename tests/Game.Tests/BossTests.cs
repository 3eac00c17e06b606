// The boss: after scene 1's roads the map table's later scene makes MapManager chain the boss's roads (AssetManager's
// BossMapList), whose trigger starts the forest boss (BossManager, BossControl). On the start road the runner steps aside
// from its bomb; on the boss road's guide line he changes lanes in the fight's mode and catches the weapons that the boss
// drops; six hits kill it, EndBoss turns the run back to normal and the run goes on over scene 1's translate roads into
// scene 2's.
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class BossTests
    {
        static float[] At(string screen, string path) => GameRun.Positions(screen, path).FirstOrDefault();

        [Fact]
        public void TheForestBossComesAfterSceneOnesRoadsTheRunnerDodgesItsBombAndCatchesItsWeaponsSixHitsKillItAndTheRunGoesOn()
        {
            // A returning player whose rope and swim tutorials are done keeps to the right lane through scene 1's roads.
            var lines = new List<string> { "key RightArrow", "wait 88" };
            for (int i = 0; i < 110; i++)
            {
                // On the boss's start road (the Boss mode, which drops the remote's keys) the keyboard's A takes the
                // runner to the middle lane, away from the bomb.
                if (i == 23) lines.Add("key A");
                // On the boss road the remote's right key (it passes in the fight's mode) takes him to the right lane.
                if (i == 52) lines.Add("key RightArrow");
                lines.AddRange(new[] { "wait 0.5", "show Player", "show BossFly(Clone)", "show BossFly(Clone)/flyer", "show BossBomb(Clone)",
                    "show BossWeapon(Clone)", "show HitFire(Clone)" });
            }
            lines.AddRange(new[] { "wait 40", "show" });
            var r = GameRun.Play(",\"PlayEndlessTimer\":[\"i\",\"3\"]", lines.ToArray());
            var s = r.Output.Split("Player position=").Skip(1).Select(x => "Player position=" + x).ToArray();
            Assert.True(s.Length == 110, r.ToString());
            // Scene 1's last road (Road_1_8) comes before the boss's start road, whose trigger starts the boss; it keeps 40
            // above the road, some 300 ahead of the runner once it has flown in.
            Assert.Contains("进入新路段：Road_1_8", r.Errors);
            int boss = System.Array.FindIndex(s, x => At(x, "BossFly(Clone)") != null);
            Assert.True(boss >= 0, r.ToString());
            var (b, p) = (At(s[boss + 4], "BossFly(Clone)"), At(s[boss + 4], "Player"));
            Assert.True(b[1] == 40 && b[2] > p[2] + 250, s[boss + 4]);
            // Its first bomb lands on the start road in the runner's (right) lane and comes at him; he steps aside and it
            // passes him.
            var bomb = At(s[22], "BossBomb(Clone)");
            Assert.True(s[22].Contains("Boss_1_1(Clone)_") && bomb[0] == 1 && bomb[1] > -0.1f && bomb[1] < 0.1f && At(s[22], "Player")[0] == 1, s[22]);
            Assert.True(At(s[24], "Player")[0] == 0 && At(s[28], "Player")[2] > bomb[2], s[24] + s[28]);
            // The boss road's trigger sets the fight's mode; there a weapon lies in the runner's lane ahead, he takes it
            // (it homes on the boss: a hit's fire) and the others that come his way.
            Assert.Contains("ChangeGameMode:BossShanFight", r.Errors);
            int lies = System.Array.FindIndex(s, 24, x => x.Contains("Boss_1_2(Clone)_") && At(x, "BossWeapon(Clone)") is float[] w
                && w[0] == 0 && w[1] < 1 && w[2] > At(x, "Player")[2] && At(x, "Player")[0] == 0);
            Assert.True(lies > 0 && lies < 40, r.ToString());
            Assert.Contains(s.Skip(lies), x => At(x, "HitFire(Clone)") is float[] f && f[1] > 30);
            // Later a weapon lies ahead in the right lane: the remote's key, which the guide line takes in this mode, puts him
            // there as he passes it, and the boss takes more hits.
            var right = At(s[51], "BossWeapon(Clone)");
            Assert.True(At(s[51], "Player")[0] == 0 && right[0] == 1 && right[1] < 1 && right[2] > At(s[51], "Player")[2] && At(s[52], "Player")[0] == 1, s[51] + s[52]);
            int past = System.Array.FindIndex(s, 52, x => At(x, "Player")[2] > right[2]);
            Assert.True(past > 52 && At(s[past], "Player")[0] == 1, r.ToString());
            Assert.Contains(s.Skip(past), x => At(x, "HitFire(Clone)") is float[] f && f[2] > right[2]);
            // The sixth hit kills the boss: its flyer falls off and it is gone; the runner lives and runs on.
            int fall = System.Array.FindIndex(s, x => x.Contains("/flyer position=") && x.Contains("playing=FallOff"));
            Assert.True(fall > lies, r.ToString());
            var tree = r.Output.Substring(r.Output.LastIndexOf("UIRoot\n")).Split('\n').Where(l => !l.StartsWith(" ")).ToList();
            Assert.Equal(6, tree.Count(l => l == "HitFire(Clone)"));
            Assert.Null(At(s.Last(), "BossFly(Clone)"));
            Assert.True(At(s.Last(), "Player")[2] > At(s[fall], "Player")[2] + 500, s.Last());
            // The run goes on normally: scene 1's translate road (its triggers set the mode back to normal and load scene 2), the
            // transition road, then scene 2's road.
            Assert.Matches("ChangeGameMode:BossShanFight[\\s\\S]*ChangeGameMode:Normal", r.Errors);
            int Road(string name) => tree.FindIndex(l => l.StartsWith(name));
            Assert.True(Road("SceneTranslate_1_1") > 0 && Road("SceneTranslate_1_1") < Road("Translate_1_1_") && Road("Translate_1_1_") < Road("Road_2_1_"), string.Join("\n", tree));
            Assert.DoesNotContain("bombSpark(Clone)", tree);
            Assert.DoesNotContain("ResurrectionUI", tree);
            Assert.DoesNotContain("Exception", r.Errors);
        }
    }
}
