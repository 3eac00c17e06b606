// The PK and arena state in-process: the points ladder (ranks, stars, boxes), the single-PK opponent
// and its reward.
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests that drive the PK and arena singletons directly in the test process; only the two
    /// world cup tests start a game run through GameRun instead.
    /// </summary>
    public class PkTests
    {
        /// <summary>
        /// Adds each manager component only when its static instance is missing, so repeated calls
        /// across tests keep the managers made earlier.
        /// </summary>
        static void Boot()
        {
            var boot = new GameObject("PkTestsBoot");
            if (UIManager.instance == null) boot.AddComponent<UIManager>();
            if (MusicManager.instance == null) boot.AddComponent<MusicManager>();
            if (ItemManager.instance == null) boot.AddComponent<ItemManager>();
            if (PetManager.instance == null) boot.AddComponent<PetManager>();
            // The fight value manager is the only one that gets an Initialize call after being
            // added.
            if (FightValueManger.instance == null) boot.AddComponent<FightValueManger>().Initialize();
            if (AldeniaManager.instance == null) boot.AddComponent<AldeniaManager>();
        }

        [Fact]
        public void PointsClimbTheRankLadderAndTheBestRankEarnsBoxes()
        {
            // Score 0 gives the lowest rank, 青铜二, and score 4 already gives the next, 青铜一; score
            // 60 reaches a rank flagged as final.
            Assert.Equal(RankEnum.青铜二, RankLogic.instance.GetRankByScore(0).rankEnum);
            Assert.Equal(RankEnum.青铜一, RankLogic.instance.GetRankByScore(4).rankEnum);
            // Win points grow with the score: 3 at score 7 and 12 at score 60.
            Assert.Equal(3, RankLogic.instance.GetWinPointByScore(7));
            RankLevel top = RankLogic.instance.GetRankByScore(60);
            Assert.Equal(1, top.isFinalLevel);
            Assert.Equal(12, RankLogic.instance.GetWinPointByScore(60));

            // PlayerPoint and HighPoint are static, and UserRank is read back from PlayerPoint, so
            // 9 points gives 白银二.
            ChallengeManager.PlayerPoint = 9;
            Assert.Equal(RankEnum.白银二, ChallengeManager.UserRank.rankEnum);
            ChallengeManager.HighPoint = 9;
            // RetGetBoxNum recomputes CurrentBoxNum and BoxEnough from HighPoint, so each
            // HighPoint change needs this call before they are read: 9 yields 2 boxes and not
            // enough, while 48 yields enough.
            RankLogic.instance.RetGetBoxNum();
            Assert.Equal(2, ChallengeManager.CurrentBoxNum);
            Assert.False(ChallengeManager.BoxEnough);
            ChallengeManager.HighPoint = 48;
            RankLogic.instance.RetGetBoxNum();
            Assert.True(ChallengeManager.BoxEnough);
        }

        [Fact]
        public void ANewSinglePKMatchPicksAnOpponentThatTheResultKeepsAndAWinPaysTheReward()
        {
            Boot();
            // The challenge type is kept on the shared singleton, so it is reset to 无 at the end
            // for the tests that follow.
            var cm = ChallengeManager.instance;
            cm.m_ChallengeType = ChallengeType.对战赢钻石;
            Assert.True(cm.IsSinglePK());
            // In the Match state, GetSinglePKData draws a new opponent whose nickname starts with
            // 玩家_, whose score is 800 to 1200 and whose image index is 1 to 6.
            cm.vsUIState = VSState.Match;
            cm.GetSinglePKData();
            SinglePKInfo enemy = cm.singleEnemyPKInfo;
            Assert.StartsWith("玩家_", enemy.nickName);
            Assert.InRange(enemy.score, 800, 1200);
            Assert.InRange(enemy.imageIndex, 1, 6);
            Assert.True(cm.GetVirtualCompat() >= 100);

            // In the Win state the same call keeps the opponent object it already drew.
            cm.vsUIState = VSState.Win;
            cm.GetSinglePKData();
            Assert.Same(enemy, cm.singleEnemyPKInfo);
            // Item 1 is counted before and after; the diamond challenge's reward adds 20 of it.
            int diamonds = ItemManager.instance.GetItem(1).Count;
            cm.GiveReward(cm.m_ChallengeType);
            Assert.Equal(diamonds + 20, ItemManager.instance.GetItem(1).Count);
            cm.m_ChallengeType = ChallengeType.无;
        }

        [Fact]
        public void TheBuyPointsPromptAnswersOnceConfirmedAndNotAgainOnClose()
        {
            Boot();
            var answers = new System.Collections.Generic.List<string>();
            // The callback records each answer as "ok_n". Confirming gives True with 1, and the
            // close after it adds nothing, so the list holds exactly one entry.
            UIBuyPointPanel.Show("胜点不足", (ok, n) => answers.Add(ok + "_" + n));
            var panel = Object.FindObjectOfType<UIBuyPointPanel>();
            panel.OnConfim();
            panel.OnClose();
            Assert.Equal(new[] { "True_1" }, answers);
        }

        [Fact]
        public void TheWorldCupOpensFromRoleSelectWithItsDrawnTeamsAndATicketIsBoughtWithDiamondsAndKept()
        {
            var r = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap RoleUI.OnClickStartGameWorldCup", "wait 1", "show", "tap GiftWorldCupRoleUI.OnClickBuyTicketBtn", "wait 0.5", "show", "quit");
            // Splitting at the root line leaves the text before the first screen at index 0, so
            // shows[1] and shows[2] are the two show commands.
            var shows = r.Output.Split("UIRoot\n");
            Assert.Contains("StartGameText: \"参加比赛\"", shows[1]);
            Assert.Contains("QuartPlayerName0: \"中国\"", shows[1]);
            // The eight quarter-final name lines must all differ, so no team appears twice.
            Assert.Equal(8, shows[1].Split('\n').Where(l => l.StartsWith("    QuartPlayerName")).Distinct().Count());
            Assert.Contains("  GiftWorldCupRoleUI", shows[1]);
            Assert.DoesNotContain("入场劵x1", shows[1]);
            Assert.Contains("\"恭喜获得：入场劵x1\"", shows[2]);
            // A second game run on the same data directory shows that the purchase was saved: the
            // diamonds spent on the ticket stay spent and the count reads 0.
            var again = GameRun.RunIn(r.DataDir, "wait 6", "show", "quit");
            Assert.Contains("textDiamond: \"0\"", again.Output);
        }

        [Fact]
        public void AWorldCupMatchEnteredWithATicketStartsTheShootingRun()
        {
            // The ticket is bought on the first visit and the world cup button is tapped again, so
            // the page shows one ticket before the match starts.
            var r = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap RoleUI.OnClickStartGameWorldCup", "wait 1", "tap GiftWorldCupRoleUI.OnClickBuyTicketBtn", "wait 0.5",
                "tap RoleUI.OnClickStartGameWorldCup", "wait 1", "show", "tap WorldCupUI.OnClickStartGameWorldCup", "wait 8", "show", "quit");
            var shows = r.Output.Split("UIRoot\n");
            Assert.Contains("textWorldCupTicket: \"1\"", shows[1]);
            // The run's HUD shows a target of 2 goals with none scored yet, and the world cup page
            // is gone.
            Assert.Contains("m_requireNum: \"目标进球数：0 / 2\"", shows[2]);
            Assert.DoesNotContain("WorldCupUI", shows[2]);
            Assert.DoesNotContain("StartSceneCtrl", r.Errors);
        }

        [Fact]
        public void ThePkMainScreenGoesToMatchPreparationWithAnOwnedRoleAndBack()
        {
            Boot();
            // These two components are added only in this test, and only when missing, on top of
            // Boot's managers.
            if (DataController.instance == null) new GameObject("PkDC").AddComponent<DataController>();
            if (LTUIInterface.instance == null) new GameObject("PkLT").AddComponent<LTUIInterface>();
            PKGameMainPanel.Show(true, 1);
            var main = Object.FindObjectOfType<PKGameMainPanel>();
            // The screen's name label must match the role at show index 1.
            Assert.Equal(RoleManager.instance.getRolesbyShowIndex(1).name, main.kaijiaName.text);
            // Fight hides the main screen and activates the match-preparation panel; that panel's
            // back button shows the main screen again.
            main.OnClickFight();
            Assert.False(main.gameObject.activeSelf);
            var prepare = Object.FindObjectOfType<PrepareForMatchPanel>();
            Assert.True(prepare.gameObject.activeSelf);
            prepare.OnBackClick();
            Assert.True(main.gameObject.activeSelf);
        }

        [Fact]
        public void TheVsScreenShowsAWonMatchsOpponentAndPaysItsReward()
        {
            Boot();
            var cm = ChallengeManager.instance;
            cm.m_ChallengeType = ChallengeType.对战赢金币;
            cm.vsUIState = VSState.Match;
            cm.GetSinglePKData();
            cm.vsUIState = VSState.Win;
            // Item 2 is counted before VSUI.Show. The screen fills in the opponent's name and the
            // reward text and also pays the 1200 coins, so showing it is enough to pay.
            int coins = ItemManager.instance.GetItem(2).Count;
            VSUI.Show();
            Assert.Equal(cm.singleEnemyPKInfo.nickName, VSUI.instance.textOtherPlayerName.text);
            Assert.Equal("x1200", VSUI.instance.textWinReward.text);
            Assert.True(VSUI.instance.objWinInfo.activeSelf);
            Assert.Equal(coins + 1200, ItemManager.instance.GetItem(2).Count);
            // Hides the screen and resets the challenge type for the tests that follow.
            VSUI.instance.OnHide();
            cm.m_ChallengeType = ChallengeType.无;
        }

        [Fact]
        public void ThePkRivalStaysInItsRankBandAndIsHalfAsStrongInTheFirstMatch()
        {
            Boot();
            if (RankGroupManager.instance == null) new GameObject("PkGroups").AddComponent<RankGroupManager>();
            // The build carries no PK rank groups: each rank gets a plain one, a level-1 rival with no gear or pet.
            while (RankGroupManager.instance.GetRankGroupList().Count < 30)
                RankGroupManager.instance.GetRankGroupList().Add(new RankGroup { RoleMinLevel = 1, RoleMaxLevel = 2, WeaponMinLevel = 1, WeaponMaxLevel = 1 });
            // The role count bounds the rival ids for ranks from 10 points up, and LastEnemy
            // cycles through every role across each rank's 40 draws.
            int roles = RoleManager.instance.GetRoleAttrs().Count;
            foreach (RankLevel rank in RankLevelManager.instance.GetRankLevelList())
            {
                ChallengeManager.EnemyRank = rank;
                // A PKGameTimes of 2 marks a match past the first. Ranks needing under 10 points
                // must draw ids 0 to 2, and higher ranks ids from 3 up.
                ChallengeManager.PKGameTimes = 2;
                for (int i = 0; i < 40; i++)
                {
                    ChallengeManager.LastEnemy = i % roles;
                    RandomSelectEnemy.instance.RandomSelectEnemyRank();
                    int id = DataSaveManger.instance.GetVal(GameData_Type.PK_AIID);
                    if (rank.NeedScore < 10) Assert.InRange(id, 0, 2); else Assert.InRange(id, 3, roles - 1);
                }
            }
            // The saved attack and blood of the last draw are read. With PKGameTimes at 1,
            // RecordAIBlood halves the attack by integer division (301 becomes 150) and leaves
            // blood unchanged.
            int attack = DataSaveManger.instance.GetVal(GameData_Type.PK_AIAttack), blood = DataSaveManger.instance.GetVal(GameData_Type.PK_AIBlood);
            ChallengeManager.PKGameTimes = 1;
            RandomSelectEnemy.instance.RecordAIBlood();
            Assert.Equal(attack / 2, DataSaveManger.instance.GetVal(GameData_Type.PK_AIAttack));
            Assert.Equal(blood, DataSaveManger.instance.GetVal(GameData_Type.PK_AIBlood));
            // Resets the match count for the tests that follow.
            ChallengeManager.PKGameTimes = 0;
        }
    }
}
