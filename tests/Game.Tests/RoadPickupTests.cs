// The pickups that a road's coin rows take (ObjectUtil) beyond the shoes: the winter party's snowman and the planting
// tree's water, the jewels that JewelManager's table (Resources/JewelCfg.json) lets them draw and the drop box (PuzzleItem);
// the road's coin box (CoinBox) and its kickable animals (SongshukickCtrol, MonkeyWalkControl). Met on the first endless
// run's rope tutorial road and counted as their classes count them.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class RoadPickupTests
    {
        [Fact]
        public void TheRopeTutorialRoadCarriesTheSnowmanTheWaterAndTheJewelsAndTheRunHandsTheSnowmanAndTheWaterOn()
        {
            // A returning player who owns the role's shoes (so the road offers none) and has the winter party's remote
            // switch on. The first try dies in the middle lane before the rope tutorial road, so the next run meets it.
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{" + GameRun.Returning + ",\"item_count_1500\":[\"i\",\"1\"]}");
            File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), "{\"uid\": \"10001\", \"params\": {\"isOpenWinterParty\": 1}}");
            var lines = GameRun.ToRun.Concat(new[] { "wait 30", "tap ResurrectionUI.OnClose", "wait 1", "tap ResultUI.OnClickBack", "wait 2" })
                .Concat(GameRun.ToRun).Concat(new[] { "key RightArrow", "wait 80", "show",
                    // The left lane's row, then the right lane's; the rope at the road's end is swung across, the boss's
                    // bomb ends the run and the revive is refused.
                    "key LeftArrow", "key LeftArrow", "wait 4", "show", "key RightArrow", "wait 3", "key RightArrow", "wait 3", "show",
                    "wait 8", "hold 3", "wait 40", "tap ResurrectionUI.OnClose", "wait 1",
                    "tap ResultUI.OnClickBack", "wait 2", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickWinterPartyBtn", "wait 1", "show" });
            var r = GameRun.RunIn(dir, lines.ToArray());
            var s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.True(s.Length == 4, r.ToString());
            // The rope road's rows: the snowman on the first row's first slot, the water on the last row's (held by the road's
            // start point), and two jewels drawn from JewelManager's table; no shoes.
            Assert.Matches("\nRope_2_1_[0-9.]+\n", s[0]);
            Assert.Contains("\n  objSnowManPrefab(Clone)\n", s[0]);
            Assert.Contains("\n  Start\n    objWaterPrefab(Clone)\n", s[0]);
            Assert.Equal(2, s[0].Split("\njewelPrefab(Clone)\n").Length - 1);
            Assert.DoesNotContain("shoesPrefab(Clone)", s[0]);
            // Met in the left lane, the snowman is taken and counted on the HUD once its flight ends; met in the right lane,
            // the water is taken.
            Assert.DoesNotContain("objSnowManPrefab(Clone)", s[1]);
            Assert.Contains("objWaterPrefab(Clone)", s[1]);
            Assert.DoesNotContain("objWaterPrefab(Clone)", s[2]);
            Assert.Contains("textSnowMan: \"1\"", s[2]);
            // The run's end hands them on: the party page counts the snowman and the planting tree's water; no fertiliser
            // (ObjectUtil tries the water first, under the same switch).
            string party = s[3].Substring(s[3].IndexOf("\n  WinterPartyUI\n"));
            Assert.Contains("textSnowMan: \"1\"", party);
            Assert.Contains("textWater: \"1\"", party);
            Assert.Contains("textFertilize: \"0\"", party);
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void TheRopeRoadsCoinBoxTouchedHidesTheRoadsCoinsAndShowsItsOwnWhichCount()
        {
            // A first endless run that takes the left lane on the rope tutorial road: its first row, then the coin box
            // beside the second row, then the box's own row of coins.
            var r = GameRun.Play("", "key RightArrow", "wait 80", "key LeftArrow", "key LeftArrow", "wait 5", "show", "wait 6", "show");
            var s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.True(s.Length == 2, r.ToString());
            Assert.Contains("\n  CoinBox\n    coin\n      row1\n        p0\n        p1\n    box\n", s[0]);
            Assert.Contains("jewelPrefab(Clone)", s[0]);
            // Touched, the box is gone, the road's own pickups with it (its jewels in the other lanes), and its five coins,
            // hidden until then, are collected.
            Assert.DoesNotContain("\n    box\n", s[1]);
            Assert.DoesNotContain("jewelPrefab(Clone)", s[1]);
            Assert.Equal(GameRun.Values(s[0], "textGetCoinNum").Single() + 5, GameRun.Values(s[1], "textGetCoinNum").Single());
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void AJewelThatTheRunnerTouchesIsCountedInItsColour()
        {
            // A first endless run in the right lane meets the rope road's jewel on its last row; each colour's daily count
            // saved on another day (at its limit of 1) is reset at the boot, so the colours are drawn again.
            var day = ",\"isFirstOpenEveryday\":[\"i\",\"1\"],\"EveryDayOfYear\":[\"s\",\"0\"]" + string.Concat(Enumerable.Range(0, 6)
                .Select(c => ",\"TodayCount" + c + "\":[\"s\",\"" + MD5Code.Encode("1") + "\"]"));
            var r = GameRun.Play(day, "key RightArrow", "wait 80", "show jewelPrefab(Clone)", "wait 10", "show");
            Assert.Matches(@"^jewelPrefab\(Clone\) position=\(1, ", r.Output);
            Assert.Equal(1, r.Output.Split("\njewelPrefab(Clone)\n").Length - 1);
            // Its colour, drawn from the table when it showed, is saved with one more (a colour that nothing saved yet reads
            // 1 for red, 3 for the others) and today's count of it is 1.
            var saved = GameRun.Saved(r.DataDir);
            var today = saved.Where(p => p.Key.StartsWith("TodayCount") && MD5Code.Decode(p.Value[1]) != "0").ToArray();
            Assert.True(today.Length == 1 && MD5Code.Decode(today[0].Value[1]) == "1", r.ToString());
            int colour = int.Parse(today[0].Key.Substring("TodayCount".Length));
            Assert.InRange(colour, 0, 5);
            Assert.Equal((colour == 0 ? 1 : 3) + 1, int.Parse(MD5Code.Decode(saved["Jewel" + colour + "0000"][1])));
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void TheRopeRoadsSquirrelAndMonkeyTouchedFlyOffAndTheRunCountsTheKicks()
        {
            // A first endless run takes the middle lane on the rope tutorial road, where the squirrel stands and the monkey walks
            // towards the runner once it is near; then the right lane, the rope swung across at its guide, and the boss's bomb
            // ends the run and the revive is refused.
            const string Copy = "monkeyPrefab(Clone)", Model = "Player/Player_100(Clone)";
            var r = GameRun.Play("", "key RightArrow", "wait 80", "key LeftArrow", "show", "show Monkey/Monkey", "wait 2.2", "show",
                "show Monkey/Monkey", "show " + Copy, "show " + Model, "wait 0.3", "show " + Copy, "wait 1.1", "show", "show " + Model,
                "key RightArrow", "wait 14.2", "hold 3", "wait 40", "tap ResurrectionUI.OnClose", "wait 1", "show");
            var s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.True(s.Length == 4, r.ToString());
            // Each stands with its model from the build pool.
            Assert.Contains("\n  Songshu\n    monkeyPrefab\n    Songshu\n  Monkey\n    monkeyPrefab\n    Monkey\n", s[0]);
            // The squirrel touched is hidden, the runner kicks and its copy flies off, ahead and aside faster than the runner runs;
            // the monkey has walked towards the runner.
            Assert.DoesNotContain("\n  Songshu\n", s[1]);
            Assert.Contains("\n  Monkey\n", s[1]);
            var monkey = GameRun.Position(r.Output, "Monkey/Monkey", 2);
            Assert.True(monkey[1] < monkey[0], r.ToString());
            Assert.Contains(Model + " position=(0, 0, ", s[1]);
            Assert.Contains("playing=Kick\n", s[1]);
            var (x, z) = (GameRun.Position(r.Output, Copy, 0), GameRun.Position(r.Output, Copy, 2));
            Assert.True(z.Length == 2 && z[1] - z[0] > 10 && Math.Abs(x[1]) > Math.Abs(x[0]) + 3, r.ToString());
            // So is the monkey, whose copy flies off in its turn.
            Assert.DoesNotContain("\n  Monkey\n", s[2]);
            Assert.Contains("\n" + Copy + "\n", s[2]);
            Assert.Contains("playing=Kick\n", s[2]);
            // The run's kicks are the achievements' count, added to the saved total when the run ends.
            Assert.Contains("\n  ResultUI\n", s[3]);
            var saved = GameRun.Saved(r.DataDir);
            Assert.Equal("2", MD5Code.Decode(saved["achievement_totalKickCount"][1]));
            Assert.DoesNotContain("Exception", r.Errors);
        }

        [Fact]
        public void AfterTriesThatEndBeforeItTheRopeRoadCarriesTheDropBoxWhichTheRunnerTakes()
        {
            // The coin rows' drop box (PuzzleItem) comes on one road in ten (ItemDropMgr); the rope tutorial road is the one
            // road with coin rows, chained on the first run that reaches it. A player's runs that die in the middle lane on
            // the first roads, each ended from the revive and the result screens, draw on; with the stand-in's seeded draws
            // the thirteenth run's rope road carries the box, in the right lane's row.
            var tries = Enumerable.Repeat(GameRun.ToRun.Concat(new[] { "wait 30", "tap ResurrectionUI.OnClose", "wait 1", "tap ResultUI.OnClickBack", "wait 2" }), 12);
            var r = GameRun.RunIn(GameRun.ReturningDir(""), tries.SelectMany(t => t).Concat(GameRun.ToRun)
                .Concat(new[] { "show", "key RightArrow", "wait 80", "show", "wait 13", "show" }).ToArray());
            var s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.True(s.Length == 3, r.ToString());
            // The roads that the ended runs left ahead went as the next run started before them: the new run's first road alone.
            Assert.DoesNotMatch("\nRoad_1_[2-9]", s[0]);
            Assert.Single(Regex.Matches(s[0], "\nRoad_1_1\n"));
            Assert.Matches("\nRope_2_1_[0-9.]+\n", s[1]);
            Assert.Contains("\npuzzlePrefab(Clone)\n", s[1]);
            Assert.Contains("textBoxCount: \"0\"", s[1]);
            // Taken, the box is gone and flies to the HUD, which counts it.
            Assert.DoesNotContain("puzzlePrefab(Clone)", s[2]);
            Assert.Contains("textBoxCount: \"1\"", s[2]);
            Assert.DoesNotContain("Exception", r.Errors);
        }
    }
}
