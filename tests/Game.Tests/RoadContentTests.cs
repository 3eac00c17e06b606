// What the roads carry: the props of the roads' obstacle groups (Resources/Segments, Resources/SpawnConfig.json) and the
// pickups that a road's coin rows take (ObjectUtil), met in an endless run steered on the remote, each doing what its class does.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class RoadContentTests
    {
        const string Model = "Player/Player_100(Clone)";

        static GameRun.Result Play(string prefs, params string[] lines) => PlayWith(prefs, null, lines);

        static GameRun.Result PlayWith(string prefs, string sdkSettings, params string[] lines)
        {
            var dir = GameRun.ReturningDir(prefs);
            if (sdkSettings != null) File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), sdkSettings);
            return GameRun.RunIn(dir, GameRun.ToRun.Concat(lines).ToArray());
        }

        // The screen a stretch at a time: the `show` lines of each stretch, split at the full screen.
        static string[] Seconds(string output) => output.Split("UIRoot\n").Skip(1).ToArray();

        static int First(string[] seconds, int from, System.Func<string, bool> what)
        {
            for (int i = from; i < seconds.Length; i++) if (what(seconds[i])) return i;
            Assert.Fail("not met after second " + from);
            return -1;
        }

        [Fact]
        public void TheRidesAndPickupsOfTheRoadsAreMetAndDoWhatTheirClassesDo()
        {
            // The runner keeps to the right lane, clear of the first roads' obstacles, and meets the later roads' props there
            // (a later run: the rope and the swim tutorials, which wait on a hold and a swipe, are done).
            var lines = new List<string> { "key RightArrow", "wait 47" };
            for (int i = 0; i < 160; i++)
            {
                if (i % 8 == 0) lines.Add("show");
                lines.AddRange(new[] { "wait 0.25", "show " + Model, "show Player/TigerPrefab(Clone)", "show Player/sealPrefab(Clone)", "show monkeyPrefab(Clone)" });
            }
            var r = Play(",\"PlayEndlessTimer\":[\"i\",\"3\"]", lines.ToArray());
            var s = Seconds(r.Output);
            Assert.True(s.Length == 20, r.ToString());
            // The tiger: the runner rides it (the role's model sits on the tiger's head) until the road's end-of-ride trigger.
            int tiger = First(s, 0, x => x.Contains("Player/TigerPrefab(Clone) position=") && x.Contains(Model + ": not found"));
            int tigerOff = First(s, tiger, x => !x.Contains("TigerPrefab(Clone) position=") && x.Contains(Model + " position="));
            // The seal: the same ride on the seal, which plays its riding animation, and its end.
            int seal = First(s, tigerOff, x => x.Contains("Player/sealPrefab(Clone) position=") && x.Contains("playing=骑海豹_骑行"));
            int sealOff = First(s, seal, x => x.Contains("Player/sealPrefab(Clone): not found"));
            // The speed item: the runner speeds up (the model plays its dash) for a while.
            int acc = First(s, sealOff, x => Regex.IsMatch(x, Regex.Escape(Model) + ".*playing=Acc"));
            First(s, acc, x => Regex.IsMatch(x, Regex.Escape(Model) + ".*playing=Run"));
            // The double-coin item: the coins after it count twice (five coins, ten more).
            int coinsBefore = GameRun.Values(s[acc], "textGetCoinNum").Single();
            // The kickable animal: kicked, it flies off and is gone.
            int kick = First(s, acc, x => Regex.IsMatch(x, @"monkeyPrefab\(Clone\) position=\([^,]*, [1-9]"));
            First(s, kick, x => x.Contains("monkeyPrefab(Clone): not found"));
            Assert.Equal(coinsBefore + 10, GameRun.Values(s[kick], "textGetCoinNum").Single());
            // The Titan: the runner grows up and runs as the Titan until the road's trigger turns him back.
            int titan = First(s, kick, x => Regex.IsMatch(x, Regex.Escape(Model) + ".*playing=Titan"));
            First(s, titan, x => Regex.IsMatch(x, Regex.Escape(Model) + ".*playing=Run"));
            Assert.DoesNotContain("Exception", r.Errors);
        }
        [Fact]
        public void TheFirstRunsRopeTutorialRoadCarriesItsCoinRowsTheShoesAndAHighJumpPad()
        {
            // A first endless run: after the seventh road the map table's rope row chains the tutorial road (AssetManager's
            // ropeRoadList), whose coin rows ObjectUtil fills: the shoes first (their switch is on at the start), then coins.
            // The road also holds a high-jump pad (HighJumpItem), met on its old-style floor.
            var lines = new List<string> { "key RightArrow", "wait 80", "show", "key LeftArrow", "key LeftArrow", "wait 4", "show",
                "key RightArrow", "wait 3", "key RightArrow", "wait 3", "show", "wait 1.5" };
            for (int i = 0; i < 10; i++) lines.AddRange(new[] { "wait 0.25", "show " + Model });
            var r = Play("", lines.ToArray());
            var s = Seconds(r.Output);
            Assert.True(s.Length == 3, r.ToString());
            Assert.Matches("\nRope_2_1_[0-9.]+\n", s[0]);
            Assert.Contains("\n  shoesPrefab(Clone)\n", s[0]);
            // Met in the left lane, the shoes are worn (their effect on the role) and the HUD says so.
            Assert.DoesNotContain("shoesPrefab(Clone)", s[1]);
            Assert.Contains("imgGetShoesTip", s[1]);
            Assert.Contains("ShoesEffect_0(Clone)", s[1]);
            // The coins of the rows met in the middle and the right lanes count.
            var coins = s.Take(3).Select(x => GameRun.Values(x, "textGetCoinNum").Single()).ToArray();
            Assert.True(coins[2] > coins[1] && coins[1] > coins[0], r.ToString());
            // The road's high-jump pad at the end of the right lane throws the runner up.
            Assert.Matches(Regex.Escape(Model) + @" position=\([^,]*, [1-9][0-9.]*, .*playing=HighJump", s[2]);
            Assert.DoesNotContain("Exception", r.Errors);
        }
        [Fact]
        public void TheSwimSectionIsMetWithItsTutorialFirstAndThenWithout()
        {
            // After the rope tutorial (the saved counter at 2) the table's swim row chains the swim tutorial road: the runner
            // swims and the guide asks for an up swipe; missed, the runner dies at the obstacle that it asks to jump, is revived
            // behind the guide (no revive panel) and asked again; the remote's up key jumps the obstacle, the guide goes and the
            // runner climbs out at the road's end.
            const string swimming = "playing=游泳_狗刨式";
            var r = Play(",\"PlayEndlessTimer\":[\"i\",\"2\"]", "key RightArrow", "wait 84.75", "show", "show " + Model, "wait 1", "show", "show " + Model,
                "wait 2.8", "show", "show " + Model, "key UpArrow", "wait 1", "show", "wait 8", "show", "show " + Model);
            var s = Seconds(r.Output);
            float[] z = GameRun.Position(r.Output, Model, 2);
            Assert.True(s.Length == 5, r.ToString());
            Assert.Matches("\nSwim_2_1_[0-9.]+\n", s[0]);
            Assert.Contains("\n  GuideUI\n    upPanel\n", s[0]);
            Assert.Contains(swimming, s[0]);
            Assert.Contains("playing=游泳死亡", s[1]);
            Assert.DoesNotContain("ResurrectionUI", s[1] + s[2]);
            Assert.Contains("\n  GuideUI\n    upPanel\n", s[2]);
            Assert.True(z[2] < z[1] && s[2].Contains(swimming), r.ToString());
            Assert.DoesNotContain("GuideUI", s[3]);
            Assert.DoesNotContain(swimming, s[4]);
            // The next run: the tutorial is done, so the swim row chains the swim section's own road, met without the guide.
            var lines = new List<string> { "key RightArrow", "wait 81" };
            for (int i = 0; i < 8; i++) lines.AddRange(new[] { "wait 1.5", "show", "show " + Model });
            var again = Seconds(GameRun.RunIn(r.DataDir, new[] { "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap RoleUI.OnClickStartEndlessGame", "wait 14" }.Concat(lines).ToArray()).Output);
            Assert.DoesNotContain(again, x => x.Contains("Swim_2_1") || x.Contains("GuideUI"));
            First(again, First(again, 0, x => x.Contains(swimming)), x => Regex.IsMatch(x, Regex.Escape(Model) + ".*playing=Run"));
            Assert.DoesNotContain("Exception", r.Errors);
        }
    }
}
