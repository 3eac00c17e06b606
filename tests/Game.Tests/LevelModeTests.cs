// The level mode: role select's level button opens the level map; a level's page starts the level's run,
// whose result opens the next level; the page's upgrade station and skill screen.
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class LevelModeTests
    {
        // From the first start (guide and consent done) to the level map: the level mode's role select, its
        // difficulty, and the start.
        static readonly string[] ToTheMap = { "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_2", "wait 3",
            "tap DailyLoginPanel.OnClose", "tap RolesUI.StartGame", "wait 1", "tap DifficultyChoice.SetDifficult",
            "tap DifficultyChoice.Close", "wait 1", "tap RolesUI.StartGame", "wait 1" };

        static string NewGame()
        {
            var dir = GameRun.ReturningDir("");
            return dir;
        }

        static string[] Screens(GameRun.Result r) => r.Output.Split("UIRoot\n").Skip(1).ToArray();

        /// <summary>The marker of a level on the map's screen, up to the next marker.</summary>
        static string Marker(string screen, int level)
        {
            int at = screen.IndexOf("    Level" + level + "\n");
            Assert.True(at >= 0, screen);
            int next = screen.IndexOf("\n    Level", at + 1);
            return next < 0 ? screen.Substring(at) : screen.Substring(at, next - at);
        }

        [Fact]
        public void TheMapListsTheLevelsWithOnlyTheFirstOpenAndALockedLevelIsRefused()
        {
            var r = GameRun.RunIn(NewGame(), ToTheMap.Concat(new[] { "show", "tap ModelLevel_Gamelevel.OnClickLevel 1", "wait 1", "show",
                "tap ModelLevelMapShowPanel.OnClose", "tap ModelLevel_Gamelevel.OnClickLevel 2", "wait 1",
                "tap ModelLevelMapShowPanel.OnClickStartGame", "show", "quit" }).ToArray());
            string[] s = Screens(r);
            Assert.Contains("  ModelLevel_Gamelevel\n", s[0]);
            Assert.Contains("num: \"1\"", Marker(s[0], 1));
            Assert.Contains("guidParticle", Marker(s[0], 1));
            Assert.Contains("num: \"2\"", Marker(s[0], 2));
            Assert.DoesNotContain("guidParticle", Marker(s[0], 2));
            Assert.Contains("m_tileLevel: \"第1关\"", s[1]);
            Assert.Contains("m_textLab: \"开始战斗\"", s[1]);
            Assert.Contains("m_tileLevel: \"第2关\"", s[2]);
            Assert.Contains("m_textLab: \"暂未开启\"", s[2]);
            Assert.Contains("该关卡尚未开启!", s[2]);
            Assert.DoesNotContain("  GameUI", s[2]);
            Assert.Contains("  ModelLevel_Gamelevel\n", s[2]);
        }

        [Fact]
        public void TheFirstLevelPlayedToItsResultOpensTheSecondAndARestartKeepsIt()
        {
            var dir = NewGame();
            var r = GameRun.RunIn(dir, ToTheMap.Concat(new[] { "tap ModelLevel_Gamelevel.OnClickLevel 1", "wait 1",
                "tap ModelLevelMapShowPanel.OnClickStartGame", "wait 14", "show", "wait 30", "tap ResurrectionUI.OnClose", "wait 1", "show",
                "quit" }).ToArray());
            string[] s = Screens(r);
            Assert.Contains("  GameUI", s[0]);
            Assert.DoesNotContain("  ModelLevel_Gamelevel", s[0]);
            Assert.Contains("  ResultUI", s[1]);
            Assert.Matches("textDistance: \"([2-9][0-9]|[1-9][0-9][0-9]+)m\"", s[1]);

            // After a restart: no intro movie this time.
            r = GameRun.RunIn(dir, ToTheMap.Where(l => !l.Contains("SkipCG")).Concat(new[] { "show",
                "tap ModelLevel_Gamelevel.OnClickLevel 2", "wait 1", "show", "quit" }).ToArray());
            s = Screens(r);
            Assert.DoesNotContain("guidParticle", Marker(s[0], 1));
            Assert.Contains("guidParticle", Marker(s[0], 2));
            Assert.Contains("m_tileLevel: \"第2关\"", s[1]);
            Assert.Contains("m_textLab: \"开始战斗\"", s[1]);
        }

        // A level's run is judged in its target's unit (level 1: metres, level 2: coins); only passing the
        // latest level opens another, and a run short of the target opens nothing.
        [Fact]
        public void ALevelPassesOnItsTargetInItsUnitAndOnlyTheLatestOpensTheNext()
        {
            var items = GameRun.Items;
            items.AddItem((int)ItemID.LEVEL, -items.GetItem(ItemID.LEVEL).Count);
            var levels = ModelLevelManager.instance;
            levels.CurLevelID = 1;
            Assert.False(levels.OnLevelEnd(19, 1000));
            Assert.Equal(1, levels.lastLevelIndex());
            Assert.True(levels.OnLevelEnd(20, 0));
            Assert.Equal(2, levels.lastLevelIndex());
            Assert.True(levels.OnLevelEnd(500, 0));
            Assert.Equal(2, levels.lastLevelIndex());
            levels.CurLevelID = 2;
            Assert.False(levels.OnLevelEnd(500, 29));
            Assert.True(levels.OnLevelEnd(0, 30));
            Assert.Equal(3, levels.lastLevelIndex());
        }

        // The level page's weapon button opens the upgrade station on the role's weapon: an upgrade is paid in
        // coins; the next one costs more coins than are left, and the coins offered for money are refused by
        // billing, so nothing is spent or raised.
        [Fact]
        public void TheLevelPagesUpgradeStationPaysAnUpgradeAndTooFewCoinsGoToBillingWhichAnswersUnpaid()
        {
            var r = GameRun.RunIn(NewGame(), ToTheMap.Concat(new[] { "tap ModelLevel_Gamelevel.OnClickLevel 1", "wait 1",
                "tap ModelLevelMapShowPanel.OnClickWeapon", "wait 1", "show", "tap CustomPassUI.OnClickWeaponUpgrade", "wait 1", "show",
                "tap CustomPassUI.OnClickWeaponUpgrade", "wait 1", "tap PayConfirmDialog.OnClickOK", "wait 1", "show", "quit" }).ToArray());
            string[] s = Screens(r);
            Assert.Contains("  CustomPassUI", s[0]);
            Assert.Contains("\"鲁班七号之刃\"", s[0]);
            Assert.Contains("labCoin: \"1000\"", s[0]);
            Assert.Contains("step1Attack: \"10\"", s[0]);
            Assert.Contains("labCoin: \"500\"", s[1]);
            Assert.Contains("step1Attack: \"14\"", s[1]);
            Assert.Contains("鲁班七号之刃升到2级", s[1]);
            Assert.Contains("DoCharge", r.Errors);
            Assert.Contains("-> unpaid", r.Errors);
            Assert.Contains("支付未完成，未扣款", s[2]);
            Assert.Contains("labCoin: \"500\"", s[2]);
            Assert.Contains("step1Attack: \"14\"", s[2]);
        }

        // The level page's skill button shows the role's three skills, none owned; a skill's button selects it,
        // and its unlock is paid in coins.
        [Fact]
        public void TheLevelPagesSkillScreenShowsTheRolesSkillsAndUnlocksOne()
        {
            var r = GameRun.RunIn(NewGame(), ToTheMap.Concat(new[] { "tap ModelLevel_Gamelevel.OnClickLevel 1", "wait 1",
                "tap ModelLevelMapShowPanel.OnClickSkill", "wait 1", "show", "tap skill2", "tap SkillUI.OnClickPay", "wait 1", "show",
                "quit" }).ToArray());
            string[] s = Screens(r);
            Assert.Contains("  SkillUI", s[0]);
            Assert.Contains("m_textName: \"冲刺\"", s[0]);
            Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(s[0], "m_levelTexts[0-2]: \"解锁\"").Count);
            Assert.Contains("m_textName: \"磁铁\"", s[1]);
            Assert.Contains("m_levelTexts2: \"LV.1\"", s[1]);
            Assert.Contains("m_levelTexts0: \"解锁\"", s[1]);
            Assert.Contains("恭喜您解锁 磁铁", s[1]);
            Assert.Contains("labCoin: \"0\"", s[1]);
        }

        // The level page's pet button shows a pet (the page's draw: 机械熊猫, not owned); its unlock costs 3000 coins, more
        // than the 1000 held: the coins offered for money, declined, close the offer with nothing charged or spent; taken,
        // they are refused by billing. The second draw after it shows pet 35 (show index 5).
        [Fact]
        public void TheLevelPagesPetPaneShowsAPetWhoseUnlockGoesToBilling()
        {
            var r = GameRun.RunIn(NewGame(), ToTheMap.Concat(new[] { "tap ModelLevel_Gamelevel.OnClickLevel 1", "wait 1",
                "tap ModelLevelMapShowPanel.OnClickPet", "wait 1", "show", "tap CustomPassUI.OnClickUnlock", "wait 1", "show",
                "tap PayConfirmDialog.OnClickCancel", "wait 1", "show", "tap CustomPassUI.OnClickUnlock", "wait 1",
                "tap PayConfirmDialog.OnClickOK", "wait 1", "show", "tap CustomPassUI.OnClose", "wait 1",
                "tap ModelLevelMapShowPanel.OnClickPet", "wait 1", "show", "tap CustomPassUI.OnClose", "wait 1",
                "tap ModelLevelMapShowPanel.OnClickPet", "wait 1", "show", "quit" }).ToArray());
            string[] s = Screens(r);
            Assert.Contains("m_itemtName: \"机械熊猫\"\n      m_level: \"0/5\"", s[0]);
            Assert.Contains("m_itemtName: \"小天使\"\n      m_level: \"0/5\"", s[5]);
            Assert.Contains("  PayConfirmDialog", s[1]);
            Assert.DoesNotContain("  PayConfirmDialog", s[2]);
            Assert.Contains("  CustomPassUI", s[2]);
            Assert.Contains("labCoin: \"1000\"", s[2]);
            Assert.Contains("m_itemtName: \"机械熊猫\"\n      m_level: \"0/5\"", s[2]);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(Path.Combine(r.DataDir, "gmgsdk.log")), "DoCharge"));
            Assert.Contains("支付未完成，未扣款", s[3]);
            Assert.Contains("labCoin: \"1000\"", s[3]);
        }
    }
}
