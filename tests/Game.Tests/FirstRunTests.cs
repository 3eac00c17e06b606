// The first run and the run's faults, from the start: the guided first run, the follow camera, the hunter,
// the slide, the magnet, the revive price, the pet egg and a bought role's level, the pet in the run.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests
{
    public class FirstRunTests
    {
        // A new player's first run is the guide: after the privacy consent and the intro, its hints ask for a swipe
        // left, right, up and down, each gone with the swipe; at its end the guide is saved as done and the run
        // counts on to its result; back in the menu, the next run is a normal one with its result.
        [Fact]
        public void ANewPlayersGuidedFirstRunShowsItsStepsEndsAndTheNextRunIsANormalOne()
        {
            var r = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip",
                "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 24", "show",
                "key LeftArrow", "wait 6", "show", "key RightArrow", "wait 7", "show", "key UpArrow", "wait 6", "show", "key DownArrow",
                "wait 5", "show", "wait 25", "show", "tap ResurrectionUI.OnClose", "wait 1", "show", "tap ResultUI.OnClickBack", "wait 2", "show",
                "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 14", "show", "wait 30",
                "tap ResurrectionUI.OnClose", "wait 1", "show");
            string[] s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            string[] steps = { "leftPanel", "rightPanel", "upPanel", "downPanel" };
            for (int i = 0; i < steps.Length; i++)
                Assert.Matches("  GuideUI\n    " + steps[i] + "\n", s[i]);
            Assert.DoesNotContain("  GuideUI", s[4]);
            Assert.Contains("  ResurrectionUI", s[5]);
            Assert.Contains("  ResultUI", s[6]);
            Assert.True(Values(s[6], "textScore").Single() > 0, r.ToString());
            Assert.Contains("  MainUI", s[7]);
            Assert.Contains("  GameUI", s[8]);
            Assert.DoesNotContain("  GuideUI", s[8]);
            Assert.True(Values(s[9], "textScore").Single() > 0, r.ToString());
            var saved = GameRun.Saved(r.DataDir);
            Assert.Equal("1", saved["isGuide"][1]);
        }

        // The camera (the rig's child) follows the runner; the start-flyer offer stays hidden (the new player's start
        // flyer is used); the hunter waits hidden and taunts at the death, behind the runner, with the camera's shake;
        // the revive costs 10 diamonds, and its panel says so.
        [Fact]
        public void TheCameraFollowsTheHunterTauntsAtADeathAndTheReviveShowsItsPrice()
        {
            const string cam = "Main Camera/shakeTarget";
            var r = Play("", "show Player", "show " + cam, "show Hunter", "show", "wait 2", "show Player", "show " + cam, "wait 28", "show", "show Hunter", "show Player");
            float[] player = Position(r.Output, "Player", 2), camZ = Position(r.Output, cam, 2), hunter = Position(r.Output, "Hunter", 2);
            Assert.Matches("^" + cam + " .*active=true", r.Output.Split('\n').First(l => l.StartsWith(cam)));
            Assert.True(camZ[1] > camZ[0] && camZ[0] < player[0] && camZ[1] < player[1] && player[1] - camZ[1] < 30, r.ToString());
            Assert.Matches("^Hunter .*active=false", r.Output.Split('\n').First(l => l.StartsWith("Hunter")));
            Assert.Matches("^Hunter .*active=true", r.Output.Split('\n').Last(l => l.StartsWith("Hunter")));
            Assert.True(hunter[1] < player[2] && hunter[1] > player[2] - 100, r.ToString());
            Assert.DoesNotContain("objPushStartFly", r.Output);
            Assert.DoesNotContain("震屏", r.Errors);
            string revive = r.Output.Substring(r.Output.IndexOf("  ResurrectionUI"));
            Assert.Matches("m_Price\n(.*\n)*? +textCoinOrDiamond: \"10\"", revive);
            Assert.DoesNotContain("免费", revive);
        }

        // A slide keeps the runner on the road; a magnet draws the coins of the other lanes to the runner, who collects them.
        [Fact]
        public void ASlideKeepsTheRunnerOnTheRoadAndAMagnetCollectsTheCoinsOfOtherLanes()
        {
            string[] lines = { "wait 4", "key DownArrow", "wait 0.1", "show Player", "wait 0.5", "show Player", "wait 5.5", "key LeftArrow", "wait 1" };
            const string coin = "Pickup1/Coins";
            var plain = Play("", lines.Concat(new[] { "wait 1", "show " + coin, "show Player", "show" }).ToArray());
            var magnet = Play("", lines.Concat(new[] { "key Return", "wait 1", "show " + coin, "show Player", "show" }).ToArray());
            Assert.All(Position(plain.Output, "Player", 1), y => Assert.True(y >= 0, plain.ToString()));
            Assert.DoesNotContain("  ResurrectionUI", plain.Output);
            Assert.NotEqual(Position(plain.Output, "Player", 0).Last(), Position(plain.Output, coin, 0).Single());
            Assert.Equal(Position(magnet.Output, "Player", 0).Last(), Position(magnet.Output, coin, 0).Single());
            Assert.Equal((0, 3), (Values(plain.Output, "textGetCoinNum").Single(), Values(magnet.Output, "textGetCoinNum").Single()));
        }

        // An equipped pet (level 2) rides beside the runner, with its animation, and nothing throws.
        [Fact]
        public void ThePetRunsBesideTheRunner()
        {
            var r = Play(",\"CUR_PET_ID\":[\"i\",\"31\"],\"item_count_31\":[\"i\",\"1\"],\"item_level_31\":[\"i\",\"2\"]",
                "key UpArrow", "wait 15", "show Player", "show Player/Fairy/Model31_31(Clone)");
            Assert.Equal(Position(r.Output, "Player", 0)[0] + 6, Position(r.Output, "Player/Fairy/Model31_31(Clone)", 0).Single());
            Assert.DoesNotContain("Exception", r.Errors);
        }

        // A role bought in role select stands at its first level.
        [Fact]
        public void ARoleBoughtInRoleSelectStandsAtItsFirstLevel()
        {
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"item_count_1\":[\"i\",\"100\"]}");
            var r = GameRun.RunIn(dir, "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip",
                "tap MainUI.StartGame StartGame_1", "wait 3", "tap RolesUI.ResetClick", "tap RolesUI.NextBtnClick", "wait 1", "show",
                "tap RolesUI.OnBuy", "wait 1", "show");
            string[] s = r.Output.Split("\nUIRoot\n");
            Assert.Contains("labLevel: \"LV.0\"", s[^2]);
            Assert.Contains("labTitle: \"雷娜\"", s[^1]);
            Assert.Contains("labLevel: \"LV.1\"", s[^1]);
        }

        // The pet egg of the run (DealReason.Gain) and an achievement's pet are the pet's unlock; bought shoes
        // stand at their first level.
        [Fact]
        public void TheReasonsOfADealAreHandledAsTheirCallersMeanThem()
        {
            var items = GameRun.Items;
            new UnityEngine.GameObject("FirstRunPets").AddComponent<PetManager>().Initialize(); // pets read this inventory
            if (ShoesManager.instance == null) new UnityEngine.GameObject("FirstRunShoes").AddComponent<ShoesManager>().Initialize();
            void Lose(int id) { items.AddItem(id, -items.GetItem(id).Count); items.UpgradeItemTo(id, 0); }
            Lose(31);
            PetManager.instance.GetPetAttribute(31).dealSuccess(DealReason.Gain, 1);
            Assert.Equal((1, 1), (items.GetItem(31).Count, items.GetItem(31).Level));
            Assert.Equal(HatchState.已购买未开始孵化, PetManager.instance.GetPetHatchState(31));
            Lose(32);
            PetManager.instance.GetPetAttribute(32).dealSuccess(DealReason.EggUIReward, 1);
            Assert.Equal(1, items.GetItem(32).Count);

            Lose(1501);
            ShoesManager.instance.GetShoesAttr(1501).dealSuccess(DealReason.解锁, 1);
            Assert.Equal((1, 1), (items.GetItem(1501).Count, items.GetItem(1501).Level));
        }
    }
}
