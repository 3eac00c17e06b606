// The pickups that a road's coin rows take (ObjectUtil) beyond the shoes: the winter party's snowman and the planting
// tree's water, and the jewels that JewelManager's table (Resources/JewelCfg.json) lets them draw, met on the first
// endless run's rope tutorial road and counted as their classes count them.
using System.IO;
using System.Linq;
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
                    "wait 2", "hold 2", "wait 40", "tap ResurrectionUI.OnClose", "wait 1",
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
    }
}
