// Role select and the menu: a role's experience and property clicks in-process; from the start the privacy consent, the menu's
// coins and diamonds, the kept sound switch, role select moving between roles and buying, upgrading, and starting a run.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Mixes an in-process test of role experience and property clicks on the shared managers with
    /// whole-game runs from the first start. Lines builds a script from ToMenu, which includes a
    /// show of the consent screen, then the test's steps and a closing quit. Last returns the final
    /// dump. Later runs in the same data directory check that consent, sound, purchases and spent
    /// coins were kept.
    /// </summary>
    public class MenuTests
    {
        static ItemManager Items => GameRun.Items;

        /// <summary>
        /// Sets both count and level, so the role starts owned at a known level whatever earlier
        /// tests did.
        /// </summary>
        static void Set(int id, int count, int level)
        {
            Items.AddItem(id, count - Items.GetItem(id).Count);
            Items.UpgradeItemTo(id, level);
        }

        [Fact]
        public void ExperienceRaisesTheRoleLevelAndFullClicksRaiseAProperty()
        {
            Set(100, 1, 1);
            GameDataManager.setVal(G_DataType.SelRoleID, 100);
            RolePropertyConfig role = RolePropertyManager.instance.GetRoleProperty(100);
            role.SetRoleLevel(1);
            role.Experience = 0;
            // From level 1 with 0 experience, 260 experience ends at level 3 with 10 left, so the
            // two level-ups took 250 in all.
            RolePropertyManager.instance.AddExerperience(260);
            Assert.Equal(3, RolePropertyManager.instance.GetRoleLevel());
            Assert.Equal(10, role.Experience);

            // Clears role 100's saved level and click count for property 0, so the click counting
            // below starts from zero.
            PlayerUtils.Save("RoleProp_100_p0", 0);
            PlayerUtils.Save("RoleProp_100_c0", 0);
            // Three clicks leave the property at level 0 and a fourth raises it to 1, so a level
            // takes four clicks. The property is still below its max.
            role.AddUpgradeCount(3, 0);
            Assert.Equal(0, role.GetPropertyLevel(0));
            role.AddUpgradeCount(1, 0);
            Assert.Equal(1, role.GetPropertyLevel(0));
            Assert.Equal(110f, role.GetPropertyAdd(0));
            Assert.Contains(0, RolePropertyManager.instance.GetUnmaxProperty(100));
        }

        // From the start: the loading screen builds scene 1, whose "Start" stage asks for the privacy
        // consent; agreeing and the end of the loading lead to the menu.
        static readonly string[] ToMenu = { "wait 2", "show", "tap UserPrivacyUI.OnclickAgreement", "wait 3" };

        static string[] Lines(params string[] more)
        {
            var l = new System.Collections.Generic.List<string>(ToMenu);
            l.AddRange(more);
            l.Add("quit");
            return l.ToArray();
        }

        static string Last(GameRun.Result r)
        {
            string o = r.Output;
            // Ordinal search finds the start of the last dump. The whole output is returned when
            // there is no dump.
            int i = o.LastIndexOf("\nUIRoot\n", System.StringComparison.Ordinal);
            return i < 0 ? o : o.Substring(i);
        }

        [Fact]
        public void TheFirstStartAsksForPrivacyConsentThenTheMenuShowsCoinsAndDiamonds()
        {
            var r = GameRun.Run(Lines("show"));
            // Takes the output up to the next dump marker after position 0, which covers the dump
            // printed 2 s in, before agreement.
            string first = r.Output.Substring(0, r.Output.IndexOf("\nUIRoot\n", 1, System.StringComparison.Ordinal) + 1);
            Assert.Contains("UIUserPrivacy", first);
            Assert.Contains("textCoin: \"1000\"", Last(r));
            Assert.Contains("textDiamond: \"20\"", Last(r));
            Assert.DoesNotContain("UIUserPrivacy", Last(r));
            // The second run on the same data directory never shows the consent panel, so
            // agreement is remembered.
            var again = GameRun.RunIn(r.DataDir, "wait 2", "show", "quit");
            Assert.DoesNotContain("UIUserPrivacy", again.Output);
        }

        [Fact]
        public void TheMenuSoundSwitchIsKeptAfterARestart()
        {
            // Role select's close goes back to the menu and its music.
            var r = GameRun.Run(Lines("tap MainUI.OnSoundButtonClick", "tap MainUI.StartGame StartGame_1", "wait 3", "tap SkipCGPanel.OnClickSkip", "wait 3",
                "tap DailyLoginPanel.OnClose", "tap RolesUI.OnClose", "wait 1", "show UIRoot"));
            // The output ends with a newline, so [^2] is the dump's last line; no "playing" there
            // means the music stays off.
            Assert.DoesNotContain("playing", r.Output.Split('\n')[^2]);
            // The second run does not tap the sound button, so a silent menu means the switch was
            // saved.
            var again = GameRun.RunIn(r.DataDir, "wait 3", "tap MainUI.StartGame StartGame_1", "wait 3", "tap DailyLoginPanel.OnClose", "tap RolesUI.OnClose", "wait 1", "show UIRoot", "quit");
            Assert.DoesNotContain("playing", again.Output);
        }

        [Fact]
        public void RoleSelectMovesBetweenRolesAndBuysWithCoinsOnlyWhenThereAreEnough()
        {
            // Goes from the first role two roles on, buys it, then steps back three roles and
            // tries to buy again before closing. Coins go from 1000 to 200, and that is the same
            // after a restart, so the second buy took nothing.
            var r = GameRun.Run(Lines("tap MainUI.OnClickStartGameEndLess", "wait 1", "show",
                "tap RoleUI.OnClickNextRole", "wait 2", "tap RoleUI.OnClickNextRole", "wait 2", "show",
                "tap RoleUI.OnClickBuyBtn", "wait 1", "show",
                "tap RoleUI.OnClickPreRole", "wait 2", "tap RoleUI.OnClickPreRole", "wait 2", "tap RoleUI.OnClickPreRole", "wait 2",
                "tap RoleUI.OnClickBuyBtn", "wait 1", "tap RoleUI.OnClose", "wait 1", "show"));
            string[] screens = r.Output.Split("\nUIRoot\n");
            Assert.Contains("textDescribe: \"鲁班七号\"", screens[^4]);
            Assert.Contains("textDescribe: \"熊二\"", screens[^3]);
            Assert.Contains("恭喜您解锁 熊二", screens[^2]);
            Assert.Contains("textCoin: \"200\"", screens[^1]);
            var again = GameRun.RunIn(r.DataDir, "wait 10", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClose", "wait 1", "show", "quit");
            Assert.Contains("textCoin: \"200\"", again.Output);
        }

        [Fact]
        public void AnOwnedRoleIsUpgradedInRoleSelectAndTheSpentCoinsAreKept()
        {
            // Two upgrade taps take the owned first role to level 3 and coins from 1000 to 400,
            // and a restart still shows 400.
            var r = GameRun.Run(Lines("tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickUpgradeBtn", "wait 1",
                "tap RoleUpgradeUI.OnClickUpgradeBtn", "wait 1", "tap RoleUpgradeUI.OnClickUpgradeBtn", "wait 1", "show",
                "tap RoleUpgradeUI.OnClose", "tap RoleUI.OnClose", "wait 1", "show"));
            string[] screens = r.Output.Split("\nUIRoot\n");
            Assert.Contains("鲁班七号升到3级", screens[^2]);
            Assert.Contains("textCoin: \"400\"", screens[^1]);
            var again = GameRun.RunIn(r.DataDir, "wait 10", "show", "quit");
            Assert.Contains("textCoin: \"400\"", again.Output);
        }

        [Fact]
        public void StartingAnEndlessRunFromRoleSelectHandsOverToTheRun()
        {
            // The 15 s wait lets the run load; the check passes only if RoleUI is gone and GameUI
            // shows its score.
            var r = GameRun.Run(Lines("tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 15", "show"));
            string last = Last(r);
            Assert.DoesNotContain("  RoleUI", last);
            Assert.Contains("  GameUI", last);
            Assert.Contains("textScoreNum", last);
        }
    }
}
