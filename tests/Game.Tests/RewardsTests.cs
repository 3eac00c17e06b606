// Daily rewards and their rules: the menu's sign-in reward once a day (from the start, kept after a
// restart), activity points once a source a day, the online reward moving on, chest rewards only when
// claimed, achievement points opening a reward tier, the score lottery's board kept.
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RewardsTests
    {
        /// <summary>
        /// UIManager, MusicManager, AldeniaManager and ItemManager are added together whenever any
        /// of the three checked instances is missing. The sign-in and activity managers are checked
        /// and added one at a time.
        /// </summary>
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

        /// <summary>
        /// Count of the given item id, read straight from ItemManager.
        /// </summary>
        static int Count(int id) => ItemManager.instance.GetItem(id).Count;

        [Fact]
        public void SignInCountsOneDayAtATimeUpToSeven()
        {
            Boot();
            var sign = SignInManager.instance;
            // signDate is set to DateTime.MinValue after the reset, so the last sign-in counts as
            // long ago and signing in is allowed.
            sign.ResetSignDays();
            sign.signDate = DateTime.MinValue;
            Assert.True(sign.CanSignInNow());
            Assert.Equal(0, sign.GetTodayIndex());
            // Signing in raises the day count to 1 and blocks a second sign-in on the same day;
            // the today index stays 0.
            sign.SetSignDays();
            Assert.False(sign.CanSignInNow());
            Assert.Equal(1, sign.GetSignDays());
            Assert.Equal(0, sign.GetTodayIndex());
            // Moving the last sign-in to yesterday allows signing in again and advances the today
            // index to 1.
            sign.signDate = DateTime.Now.AddDays(-1);
            Assert.True(sign.CanSignInNow());
            Assert.Equal(1, sign.GetTodayIndex());
            // CanSignInNow reads the saved day count, so saving 7 days directly refuses any
            // further sign-in.
            PlayerUtils.Save("PlayerSignInDays", 7);
            Assert.False(sign.CanSignInNow());
        }

        [Fact]
        public void ActivityPointsCountEachSourceOnceADayAndChestsOnce()
        {
            Boot();
            var act = ActiveValueManager.instance;
            // Earlier tests may already have counted EnterGame in this process. The done flag lets
            // the check expect either no change or exactly +10, even though EnterGame is added
            // twice.
            int before = act.ActiveValue;
            bool done = act.IsCompleteActivity((int)ActiveValueSrcID.EnterGame);
            act.AddActivityValue(ActiveValueSrcID.EnterGame);
            act.AddActivityValue(ActiveValueSrcID.EnterGame);
            Assert.Equal(done ? before : before + 10, act.ActiveValue);
            Assert.True(act.IsCompleteActivity((int)ActiveValueSrcID.EnterGame));

            act.AddActivityValue(ActiveValueSrcID.SignIn);
            // After EnterGame and SignIn the value is at least 30.
            Assert.True(act.ActiveValue >= 30);
            // Chest 1 is claimed only if it has not been taken yet. Either way it must then be
            // gone from the available list and marked as taken.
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
            // Saving OnlineCurID first makes the test start at entry 1 whatever earlier runs left;
            // that entry waits 60.
            PlayerUtils.Save("OnlineCurID", 1);
            var online = OnlineManger.instance;
            Assert.Equal(60, online.getCurOnlineTime());
            int coins = Count(2), shields = Count(3);
            // Granting entry 1 adds 200 of item 2 and 1 of item 3, then moves on to entry 2, which
            // waits 180.
            online.getAttrsByID(online.getCurOnlineID()).dealGift();
            Assert.Equal(coins + 200, Count(2));
            Assert.Equal(shields + 1, Count(3));
            Assert.Equal(2, online.getCurOnlineID());
            Assert.Equal(180, online.getCurOnlineTime());
            // Granting entry 3 wraps the current id back to 1.
            PlayerUtils.Save("OnlineCurID", 3);
            online.getAttrsByID(3).dealGift();
            Assert.Equal(1, online.getCurOnlineID());
        }

        [Fact]
        public void ChestRewardsAreAddedOnlyWhenClaimed()
        {
            Boot();
            // The string holds comma-separated id_count pairs, here 1000 of item 2 and 1 of item
            // 3.
            var rewards = ConfigAnalyse.ChangeStringToItems("2_1000,3_1");
            int coins = Count(2);
            bool? result = null;
            // With the second argument false the panel only previews. Its button adds nothing and
            // never calls back, so result stays null.
            UIBeastRewardPanel.Show(rewards, false, "奖励预览", "确定", BeastRewardItemBg.预设, OpenChestRewardFrom.ActiveValuePanel, b => result = b);
            UnityEngine.Object.FindObjectOfType<UIBeastRewardPanel>().OnClickBtn();
            Assert.Equal(coins, Count(2));
            Assert.Null(result);

            // With true the button grants the items, adding 1000 to item 2, and calls back with
            // true.
            UIBeastRewardPanel.Show(rewards, true, "开启宝箱", "领取", BeastRewardItemBg.预设, OpenChestRewardFrom.ActiveValuePanel, b => result = b);
            UnityEngine.Object.FindObjectOfType<UIBeastRewardPanel>().OnClickBtn();
            Assert.Equal(coins + 1000, Count(2));
            Assert.True(result);
        }

        [Fact]
        public void MenuSignInRewardIsTakenOnceAndKeptAfterARestart()
        {
            var first = GameRun.Run("wait 8", "show", "tap UISignInPanel.OnSignInClick", "wait 1", "show", "quit");
            // Carriage returns are removed first so the split on "UIRoot\n" works with either line
            // ending.
            var shows = first.Output.Replace("\r", "").Split("UIRoot\n");
            // Three parts means both dumps were printed; the run's own text is shown if they were
            // not.
            Assert.True(shows.Length == 3, first.ToString());
            Assert.Contains("LabTips: \"今日签到可获得:金币×500\"", shows[1]);
            Assert.Contains("textCoin: \"1000\"", shows[1]);
            Assert.Contains("textCoin: \"1500\"", shows[2]);
            Assert.Contains("Text: \"获得金币×500\"", shows[2]);
            Assert.DoesNotContain("UISignInPanel", shows[2]);

            // The second session reuses the first one's data folder. The panel no longer opens by
            // itself, and when opened from the menu its button reads 已签到, its tip shows tomorrow's
            // reward, and the coins stay at 1500.
            var again = GameRun.RunIn(first.DataDir, "wait 8", "show", "tap MainUI.ShowSignInPanel", "wait 1", "show", "quit");
            shows = again.Output.Replace("\r", "").Split("UIRoot\n");
            Assert.True(shows.Length == 3, again.ToString());
            Assert.DoesNotContain("UISignInPanel", shows[1]);
            Assert.Contains("BtnName: \"已签到\"", shows[2]);
            Assert.Contains("LabTips: \"明日签到可获得:护盾×1\"", shows[2]);
            Assert.Contains("textCoin: \"1500\"", shows[2]);
        }

        [Fact]
        public void ItemsUsedCompleteAnAchievementWhosePointsOpenARewardTier()
        {
            Boot();
            if (PetManager.instance == null) new GameObject("Pets").AddComponent<PetManager>().Initialize();
            if (DataConvert.instance == null) new GameObject("Convert").AddComponent<DataConvert>();
            if (AchievementTipsUI.instance == null) new GameObject("Tips").AddComponent<AchievementTipsUI>();
            if (AchievementManager.instance == null) new GameObject("Achievements").AddComponent<AchievementManager>();
            // AlertPicManager gets an AlertPicItem on its item prefab, and the prefab is
            // deactivated before any alert is made from it.
            if (AlertPicManager.instance == null)
            {
                var alertPic = new GameObject("AlertPic").AddComponent<AlertPicManager>();
                alertPic.objAlertPicItemPrefab.AddComponent<AlertPicItem>();
                alertPic.objAlertPicItemPrefab.SetActive(false);
            }
            var ach = AchievementManager.instance;
            ach.Initialize();
            // The position of the item-use achievement in the attribute list is the index used in
            // its saved keys, such as "achievement_complete" + index.
            int index = ach.m_AchievementAttrList.FindIndex(a => a.type == (int)AchievementType.累计使用道具);
            Assert.True(index >= 0);
            // Every achievement is marked complete, then only the item-use one is cleared. Its use
            // count goes back to 0, the points are set to 40 and tier 0 is marked unclaimed, so
            // this achievement is the only one that can add points.
            for (int i = 0; i < ach.AchievementCount; i++) ach.SaveComplete(i);
            PlayerUtils.Save("achievement_complete" + index, 0);
            PlayerUtils.Save("achievement_totalUseItemCount", 0);
            PlayerUtils.Save("achievement_achievementPoint", 40);
            PlayerUtils.Save("achievement_gotReward0", 0);
            // A second Initialize reloads the manager from the values just saved.
            ach.Initialize();

            // Nine uses are one short of completion. Progress reads 9, and 40 points are not
            // enough for tier 0.
            for (int i = 0; i < 9; i++) ach.useItem();
            ach.checkAchievement();
            Assert.False(ach.GetIsComplete(index));
            Assert.Equal(9, ach.GetAchievementProgress(AchievementType.累计使用道具));
            Assert.False(ach.IsScoreCanGetReward(0));

            // The tenth use completes the achievement, which opens tier 0.
            ach.useItem();
            ach.checkAchievement();
            Assert.True(ach.GetIsComplete(index));
            Assert.True(ach.IsScoreCanGetReward(0));
            // Checking once more must not award the points again: 40 + 20 = 60.
            ach.checkAchievement();
            Assert.Equal(60, PlayerUtils.GetInt("achievement_achievementPoint"));

            int coins = Count(2);
            // Claiming tier 0 adds 3000 of item 2 and marks the tier as claimed.
            ach.GetReward(0);
            Assert.Equal(coins + 3000, Count(2));
            Assert.True(ach.IsGotReward(0));
        }

        [Fact]
        public void ScoreLotteryDrawsNineRewardsByTierAndKeepsTheBoard()
        {
            Boot();
            // Clearing the saved board makes the first manager draw a new one.
            PlayerUtils.Save("RewardOrderNum", "");
            var first = new GameObject("Lottery1").AddComponent<ScoreLotteryManager>();
            var board = first.GetLatestRewards(false).ConvertAll(r => r.OrderNum);
            Assert.Equal(9, board.Count);
            // All nine drawn order numbers must be distinct.
            Assert.Equal(9, new System.Collections.Generic.HashSet<int>(board).Count);
            var tags = first.GetLatestRewards(false).ConvertAll(r => r.Tag);
            // The first slot's tag is A or E, and the last slot's tag is D or F.
            Assert.True(tags[0] == "A" || tags[0] == "E");
            Assert.Contains(tags[8], new[] { "D", "F" });
            // A second manager started after the draw loads the same board from the save instead
            // of drawing again.
            var again = new GameObject("Lottery2").AddComponent<ScoreLotteryManager>();
            Assert.Equal(board, again.GetLatestRewards(false).ConvertAll(r => r.OrderNum));
            // Passing true redraws the board, and the new order is saved as the comma-joined
            // numbers under "RewardOrderNum".
            var redrawn = again.GetLatestRewards(true).ConvertAll(r => r.OrderNum);
            Assert.Equal(9, redrawn.Count);
            Assert.Equal(string.Join(",", redrawn), PlayerUtils.GetString("RewardOrderNum"));
        }

        [Fact]
        public void ServerPushedDoubleGiftShowsAtTheMenuAndUnpaidBillingGrantsNothing()
        {
            // A fresh data folder gets an SDK settings file whose params carry a DoubleGiftBox
            // entry, and the menu reads that entry at start.
            var dir = GameRun.NewDataDir();
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "sdk_settings.json"),
                "{\"uid\": \"10001\", \"params\": {\"DoubleGiftBox\": \"2_1_100_1\"}}");
            // There is no wait between the buy tap and the second dump, so the billing reply is
            // already there when the tree is printed.
            var r = GameRun.RunIn(dir, "wait 8", "show", "tap DoubleGiftBoxUI.OnBuyClick", "show", "quit");
            var shows = r.Output.Replace("\r", "").Split("UIRoot\n");
            Assert.True(shows.Length == 3, r.ToString());
            Assert.Contains("labTitle: \"首充钻石双倍礼包\"", shows[1]);
            Assert.Contains("Text: \"支付未完成，未扣款\"", shows[2]);
            Assert.Contains("DoubleGiftBoxUI", shows[2]);
            Assert.Contains("textDiamond: \"20\"", shows[2]);
            // The charge request must appear in the run's error output, and the diamond count
            // stays at 20 with the panel still open.
            Assert.Contains("DoCharge", r.Errors);
        }
    }
}
