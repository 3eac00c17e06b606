// The first run and the run's faults, from the start: the guided first run, the follow camera, the hunter,
// the slide, the magnet, the revive price, the pet egg and a bought role's level, the pet in the run.
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class FirstRunTests
    {
        const string Returning = "\"isGuide\":[\"i\",\"1\"],\"isAgreePrivacy\":[\"i\",\"1\"]";
        static readonly string[] ToRun = { "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 14" };

        static GameRun.Result Play(string prefs, params string[] lines)
        {
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{" + Returning + prefs + "}");
            return GameRun.RunIn(dir, ToRun.Concat(lines).ToArray());
        }

        static float[] Position(string output, string path, int axis) =>
            Regex.Matches(output, "^" + Regex.Escape(path) + @" position=\(([^)]*)\)", RegexOptions.Multiline)
                .Select(m => float.Parse(m.Groups[1].Value.Split(',')[axis], System.Globalization.CultureInfo.InvariantCulture)).ToArray();

        [Fact]
        public void TheCameraFollowsTheRunnerAndTheReviveShowsThePriceItTakes()
        {
            var r = Play("", "show Player", "show Main Camera", "wait 2", "show Player", "show Main Camera", "wait 28", "show");
            float[] player = Position(r.Output, "Player", 2), cam = Position(r.Output, "Main Camera", 2);
            Assert.Matches("^Main Camera .*active=true", r.Output.Split('\n').First(l => l.StartsWith("Main Camera")));
            Assert.True(cam[1] > cam[0] && cam[0] < player[0] && cam[1] < player[1] && player[1] - cam[1] < 30, r.ToString());
            // The revive costs 10 diamonds, and its panel says so.
            string revive = r.Output.Substring(r.Output.IndexOf("  ResurrectionUI"));
            Assert.Matches("m_Price\n(.*\n)*? +textCoinOrDiamond: \"10\"", revive);
            Assert.DoesNotContain("免费", revive);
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
