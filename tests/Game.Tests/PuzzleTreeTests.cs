// Role select's award and tree buttons: the puzzle screen counts its four rows; the tree is watered with a can bought for diamonds.
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class PuzzleTreeTests
    {
        /// <summary>
        /// Returns the four-space-indented lines directly under the top-level entry "  name" of one
        /// dump. If that entry is missing, SkipWhile consumes everything and the result is empty.
        /// </summary>
        static string Panel(string screen, string name) =>
            string.Join("\n", screen.Split('\n').SkipWhile(l => l != "  " + name).Skip(1).TakeWhile(l => l.StartsWith("    ")));

        [Fact]
        public void AWaterCanBoughtWithDiamondsGrowsTheTreeBy100()
        {
            // The first dump shows the puzzle screen. The second is taken after watering with no
            // can, which opens the buy prompt. The third is taken after buying a can and watering
            // again.
            var r = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap RoleUI.OnClickAwardBtn", "wait 1", "show", "tap PuzzleUI.OnClose", "wait 1",
                "tap RoleUI.OnClickPlantingTreeBtn", "wait 2", "tap PlantingTreePanel.OnClickWatering", "wait 1", "show",
                "tap PlantingBuyUI.OnClickBuy", "wait 1", "tap PlantingTreePanel.OnClickWatering", "wait 3", "show", "quit");
            // Splitting on "\nUIRoot\n" leaves the first dump inside s[0] together with any
            // earlier output, so s[0], s[1] and s[2] are the three dumps in order.
            var s = r.Output.Split("\nUIRoot\n");
            // All four puzzle rows must read "0张".
            Assert.Equal(4, Panel(s[0], "PuzzleUI").Split('\n').Count(l => l.EndsWith(": \"0张\"")));
            Assert.Contains("水壶不足，是否花费10钻石购买水壶礼包！", Panel(s[1], "PlantingBuyUI"));
            var tree = Panel(s[2], "PlantingTreePanel");
            // One watering fills the pot to 100 of 300 and leaves 4 cans. The diamond count drops
            // to 10, matching the price in the prompt.
            Assert.Contains("energePotText: \"100/300\"", tree);
            Assert.Contains("waterCountText: \"4\"", tree);
            Assert.Contains("textDiamondNum: \"10\"", tree);
            // Watering again must have closed the buy prompt.
            Assert.DoesNotContain("  PlantingBuyUI\n", s[2]);
        }

        // After a visit, paying to visit again at once while the tree is being watered still grows the tree, and the
        // panel closes.
        [Fact]
        public void PayingToVisitNowWhileWateringStillGrowsTheTree()
        {
            // The watering tap and the VisitNow tap come with no wait between them, so the paid
            // visit and its confirm dialog happen while the watering is still in progress.
            var r = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1",
                "tap RoleUI.OnClickPlantingTreeBtn", "wait 2", "tap PlantingTreePanel.OnClickVisiting", "wait 6",
                "tap VisitOtherPlayerHomePanel.OnClose", "wait 7", "tap PlantingTreePanel.OnClickWatering", "wait 1", "tap PlantingBuyUI.OnClickBuy",
                "wait 1", "tap PlantingTreePanel.OnClickWatering", "tap PlantingTreePanel.OnClickVisitNow", "tap Dialog/Confirm", "wait 3", "show",
                "tap PlantingTreePanel.OnClose", "wait 1", "show", "quit");
            var s = r.Output.Split("\nUIRoot\n");
            var tree = Panel(s[0], "PlantingTreePanel");
            Assert.Contains("energePotText: \"100/300\"", tree);
            // The count is 5, where the first test leaves 10 after the can alone, and the pot
            // still reads 100/300.
            Assert.Contains("textDiamondNum: \"5\"", tree);
            Assert.DoesNotContain("countDownText", tree);
            // After OnClose the tree panel must no longer be a top-level entry.
            Assert.DoesNotContain("  PlantingTreePanel\n", s[1]);
        }
    }
}
