// The PK and arena state in-process: the points ladder (ranks, stars, boxes), the single-PK opponent
// and its reward, and the daily end of the arena's sign-ups.
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PkTests
    {
        static void Boot()
        {
            var boot = new GameObject("PkTestsBoot");
            if (UIManager.instance == null) boot.AddComponent<UIManager>();
            if (ItemManager.instance == null) boot.AddComponent<ItemManager>();
            if (PetManager.instance == null) boot.AddComponent<PetManager>();
            if (FightValueManger.instance == null) boot.AddComponent<FightValueManger>().Initialize();
        }

        [Fact]
        public void PointsClimbTheRankLadderAndTheBestRankEarnsBoxes()
        {
            Assert.Equal(RankEnum.青铜二, RankLogic.instance.GetRankByScore(0).rankEnum);
            Assert.Equal(RankEnum.青铜一, RankLogic.instance.GetRankByScore(4).rankEnum);
            Assert.Equal(3, RankLogic.instance.GetWinPointByScore(7));
            RankLevel top = RankLogic.instance.GetRankByScore(60);
            Assert.Equal(1, top.isFinalLevel);
            Assert.Equal(12, RankLogic.instance.GetWinPointByScore(60));

            ChallengeManager.PlayerPoint = 9;
            Assert.Equal(RankEnum.白银二, ChallengeManager.UserRank.rankEnum);
            ChallengeManager.HighPoint = 9;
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
            var cm = ChallengeManager.instance;
            cm.m_ChallengeType = ChallengeType.对战赢钻石;
            Assert.True(cm.IsSinglePK());
            cm.vsUIState = VSState.Match;
            cm.GetSinglePKData();
            SinglePKInfo enemy = cm.singleEnemyPKInfo;
            Assert.StartsWith("玩家_", enemy.nickName);
            Assert.InRange(enemy.score, 800, 1200);
            Assert.InRange(enemy.imageIndex, 1, 6);
            Assert.True(cm.GetVirtualCompat() >= 100);

            cm.vsUIState = VSState.Win;
            cm.GetSinglePKData();
            Assert.Same(enemy, cm.singleEnemyPKInfo);
            int diamonds = ItemManager.instance.GetItem(1).Count;
            cm.GiveReward(cm.m_ChallengeType);
            Assert.Equal(diamonds + 20, ItemManager.instance.GetItem(1).Count);
            cm.m_ChallengeType = ChallengeType.无;
        }

        [Fact]
        public void TheOpponentsShownScoreClimbsToItsRealScoreOnly()
        {
            var cm = ChallengeManager.instance;
            cm.singleEnemyPKInfo = new SinglePKInfo { score = 900 };
            cm.virtualEnemyScore = 0;
            Assert.Equal(0, cm.virtualEnemyScore);
            cm.virtualEnemyScore = 5000;
            Assert.Equal(900, cm.virtualEnemyScore);
        }

        [Fact]
        public void ANewDayEndsEverySignUp()
        {
            var cm = ChallengeManager.instance;
            cm.WinCoinSignType = ChallengeType.对战赢金币;
            cm.RobCoinSignType = ChallengeType.全民抢金币;
            Assert.Equal(ChallengeType.对战赢金币, cm.WinCoinSignType);
            cm.ResetJoin();
            Assert.Equal(ChallengeType.无, cm.WinCoinSignType);
            Assert.Equal(ChallengeType.无, cm.RobCoinSignType);
        }
    }
}
