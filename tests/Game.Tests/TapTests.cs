// The player's `tap Class.Method`: a touch on a button that the view of a shown panel lists ("buttons"), never a manager's, the player's or a result's method.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class TapTests
    {
        // A returning player's menu: the managers' methods, a card's reward after the unpaid collect-all and the pet gift's reward after
        // its refused video are no buttons, and the saved values stay as the start left them; the card panel's collect-all (a
        // purchase) and the gift's close are.
        [Fact]
        public void TapsOnNoListedButtonAreRefusedAndChangeNoSavedValue()
        {
            var dir = GameRun.ReturningDir("");
            var start = GameRun.Saved(GameRun.RunIn(dir, "wait 3", "quit").DataDir);
            var r = GameRun.RunIn(dir, "wait 3", "tap ItemManager.AddItem 1", "tap ItemManager.AddItem 1", "tap VipManager.levelUp", "tap VipManager.GetDailyReward",
                "tap ItemManager.AddItem 101", "tap MissionOrderLogic.MissionOrders {\"2\":3}", "tap MainUI.ShowCardUI", "wait 1", "tap CardUI.CollectionAll", "wait 1", "show",
                "tap CardItemUI.GiveReward", "tap MainUI.OnGiftBox", "wait 1", "tap PetGiftUI.OnCLickGMGVideoBtn", "wait 1", "tap PetGiftUI.GetGiftReward",
                "wait 4", "tap PetGiftUI.OnCloseClick", "show", "tap PetGiftUI.OnCloseClick", "quit");
            var s = r.Output.Split("\nUIRoot\n");
            Assert.Contains("钻石不足，需要50", s[0]);
            Assert.Contains("PayConfirmDialog", s[0]);
            Assert.DoesNotContain("PetGiftPanel", s[1]);
            Assert.Contains("tap: no shown PetGiftUI: its panel is not on the screen", r.Errors);
            foreach (var m in new[] { "ItemManager.AddItem", "VipManager.levelUp", "VipManager.GetDailyReward", "MissionOrderLogic.MissionOrders", "CardItemUI.GiveReward", "PetGiftUI.GetGiftReward" })
                Assert.Contains("tap: " + m + " is no button of a shown panel", r.Errors);
            Assert.Equal(start, GameRun.Saved(dir));
        }

        // The revive's purchase answers unpaid: the player's revive is no button, the runner stays dead.
        [Fact]
        public void AnUnpaidReviveLeavesTheRunnerDead()
        {
            var r = GameRun.Play(",\"DATACONVERT\":[\"i\",\"1\"],\"item_count_1\":[\"i\",\"0\"]", "wait 30", "tap ResurrectionUI.OnClickContinue", "tap PayConfirmDialog.OnClickOK",
                "wait 1", "tap PlayerControl.SurrectionPlayer", "wait 2", "show", "quit");
            Assert.Contains("tap: PlayerControl.SurrectionPlayer is no button of a shown panel", r.Errors);
            Assert.Contains("\n  ResurrectionUI\n", r.Output);
            Assert.DoesNotContain("\n  GameUI\n", r.Output);
        }

        [Fact]
        public void TheReadmeExampleRunsFromTheFirstStartToARun()
        {
            var r = GameRun.Run("wait 2", "show", "tap UserPrivacyUI.OnclickAgreement", "show", "tap MainUI.OnClickStartGameEndLess", "tap RoleUI.OnClickStartEndlessGame",
                "wait 14", "show", "key LeftArrow", "key UpArrow", "wait 2", "show Player", "quit");
            var s = r.Output.Split("\nUIRoot\n");
            Assert.Contains("\n  UIUserPrivacy\n", s[0]);
            Assert.Contains("\n  SkipCGPanel\n", s[1]);
            Assert.Contains("\n  GameUI\n", s[2]);
            Assert.Matches(@"Player position=\(-1, ", s[2].Split('\n').Last(l => l.Length > 0));
            Assert.DoesNotContain("tap:", r.Errors);
        }
    }
}
