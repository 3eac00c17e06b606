// The player's `tap Class.Method`: a touch on a button of a shown panel, never a purchase's result and never a hidden panel's button.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class TapTests
    {
        [Fact]
        public void APurchaseResultIsNoButtonAndAHiddenPanelTakesNoTap()
        {
            var r = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.ShowCardUI", "tap CardItemUI.OnClick", "wait 3", "show",
                "tap CardUI.CollectionAll", "tap CardUI.OnBuyCollectionAllSuccess", "wait 1", "show", "tap CardUI.OnClose", "wait 1", "tap CardUI.CollectionAll", "show", "quit");
            var s = r.Output.Split("\nUIRoot\n");
            string Cards(string screen) => string.Join("\n", screen.Split('\n').SkipWhile(l => l != "  CardUI").Skip(1).TakeWhile(l => l.StartsWith("    ")));
            Assert.Contains("钻石不足，需要50", s[1]);
            Assert.Single(Cards(s[1]).Split('\n'), l => l.Trim() == "objGot");
            Assert.Contains("objCollectAllBtn", Cards(s[1]));
            string Diamonds(string screen) => screen.Split('\n').First(l => l.StartsWith("      textDiamond: "));
            Assert.Equal(Diamonds(s[0]), Diamonds(s[1]));
            Assert.Contains("tap: CardUI.OnBuyCollectionAllSuccess is a result the code calls back, no button's", r.Errors);
            Assert.Contains("tap: no shown CardUI: its panel is not on the screen", r.Errors);
            Assert.DoesNotContain("\n  CardUI\n", s[2]);
        }

        // The revive panel after a death: its video's result (`result => { if (result) FreeVideoResult(); }`) is no button, so the runner
        // is not revived; its close still goes on to the result.
        [Fact]
        public void AVideosResultCalledInsideItsCallbackIsNoButton()
        {
            var r = GameRun.Play(",\"DATACONVERT\":[\"i\",\"1\"]", "wait 30", "show", "tap ResurrectionUI.FreeVideoResult", "wait 2", "show",
                "tap ResurrectionUI.OnClose", "wait 1", "show", "quit");
            var s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.Contains("tap: ResurrectionUI.FreeVideoResult is a result the code calls back, no button's", r.Errors);
            Assert.Contains("\n  ResurrectionUI\n", s[0]);
            Assert.Contains("\n  ResurrectionUI\n", s[1]);
            Assert.Contains("\n  ResultUI\n", s[2]);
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
