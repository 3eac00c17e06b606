// Daily rewards, gifts and their rules: the sign-in reward once a day, activity points once a source
// a day, the online reward granted and moving on, a chest claimed from the reward panel.
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RewardsTests
    {
        static void Boot()
        {
            if (ItemManager.instance == null || UIManager.instance == null || AldeniaManager.instance == null)
            {
                var boot = new GameObject("RewardsTestsBoot");
                boot.AddComponent<UIManager>();
                boot.AddComponent<MusicManager>();
                boot.AddComponent<AldeniaManager>();
                boot.AddComponent<ItemManager>();
            }
            if (SignInManager.instance == null) new GameObject("SignIn").AddComponent<SignInManager>();
            if (ActiveValueManager.instance == null) new GameObject("ActiveValue").AddComponent<ActiveValueManager>();
        }

        static int Count(int id) => ItemManager.instance.GetItem(id).Count;

        [Fact]
        public void SignInCountsOneDayAtATimeUpToSeven()
        {
            Boot();
            var sign = SignInManager.instance;
            sign.ResetSignDays();
            sign.signDate = DateTime.MinValue;
            Assert.True(sign.CanSignInNow());
            Assert.Equal(0, sign.GetTodayIndex());
            sign.SetSignDays();
            Assert.False(sign.CanSignInNow());
            Assert.Equal(1, sign.GetSignDays());
            Assert.Equal(0, sign.GetTodayIndex());
            sign.signDate = DateTime.Now.AddDays(-1);
            Assert.True(sign.CanSignInNow());
            Assert.Equal(1, sign.GetTodayIndex());
            PlayerUtils.Save("PlayerSignInDays", 7);
            Assert.False(sign.CanSignInNow());
        }

        [Fact]
        public void ActivityPointsCountEachSourceOnceADayAndChestsOnce()
        {
            Boot();
            var act = ActiveValueManager.instance;
            int before = act.ActiveValue;
            bool done = act.IsCompleteActivity((int)ActiveValueSrcID.EnterGame);
            act.AddActivityValue(ActiveValueSrcID.EnterGame);
            act.AddActivityValue(ActiveValueSrcID.EnterGame);
            Assert.Equal(done ? before : before + 10, act.ActiveValue);
            Assert.True(act.IsCompleteActivity((int)ActiveValueSrcID.EnterGame));

            act.AddActivityValue(ActiveValueSrcID.SignIn);
            Assert.True(act.ActiveValue >= 30);
            if (!act.HasGotChest(1))
            {
                Assert.Contains(1, act.GetAvailableChestIds());
                act.SetChestStatus(1);
            }
            Assert.DoesNotContain(1, act.GetAvailableChestIds());
            Assert.True(act.HasGotChest(1));
        }

        [Fact]
        public void OnlineRewardIsGrantedAndTheNextOneWaitsLonger()
        {
            Boot();
            PlayerUtils.Save("OnlineCurID", 1);
            var online = OnlineManger.instance;
            Assert.Equal(60, online.getCurOnlineTime());
            int coins = Count(2), shields = Count(3);
            online.getAttrsByID(online.getCurOnlineID()).dealGift();
            Assert.Equal(coins + 200, Count(2));
            Assert.Equal(shields + 1, Count(3));
            Assert.Equal(2, online.getCurOnlineID());
            Assert.Equal(180, online.getCurOnlineTime());
            PlayerUtils.Save("OnlineCurID", 3);
            online.getAttrsByID(3).dealGift();
            Assert.Equal(1, online.getCurOnlineID());
        }

        [Fact]
        public void ChestRewardsAreAddedOnlyWhenClaimed()
        {
            Boot();
            var rewards = ConfigAnalyse.ChangeStringToItems("2_1000,3_1");
            int coins = Count(2);
            bool? result = null;
            UIBeastRewardPanel.Show(rewards, false, "奖励预览", "确定", BeastRewardItemBg.预设, OpenChestRewardFrom.ActiveValuePanel, b => result = b);
            UnityEngine.Object.FindObjectOfType<UIBeastRewardPanel>().OnClickBtn();
            Assert.Equal(coins, Count(2));
            Assert.Null(result);

            UIBeastRewardPanel.Show(rewards, true, "开启宝箱", "领取", BeastRewardItemBg.预设, OpenChestRewardFrom.ActiveValuePanel, b => result = b);
            UnityEngine.Object.FindObjectOfType<UIBeastRewardPanel>().OnClickBtn();
            Assert.Equal(coins + 1000, Count(2));
            Assert.True(result);
        }

        [Fact]
        public void TodaysSignInRewardIsTakenOnceFromThePanel()
        {
            Boot();
            var sign = SignInManager.instance;
            sign.ResetSignDays();
            sign.signDate = DateTime.MinValue;
            UISignInPanel.Show(false, true, 0);
            for (int i = 0; i < 3; i++) EngineHost.Frame();
            var panel = UnityEngine.Object.FindObjectOfType<UISignInPanel>();
            Assert.Equal("签  到", panel.BtnName.text);
            Assert.Equal("今日签到可获得:金币×300", panel.LabTips.text);

            int coins = Count(2);
            panel.OnSignInClick();
            Assert.Equal(coins + 300, Count(2));
            Assert.False(sign.CanSignInNow());

            UISignInPanel.Show(isReSignIn: false, isShowAd: true);
            for (int i = 0; i < 3; i++) EngineHost.Frame();
            Assert.Equal("已签到", panel.BtnName.text);
            Assert.False(panel.BtnSignIn.isEnabled);
            Assert.Equal("明日签到可获得:护盾×1", panel.LabTips.text);
        }
    }
}
