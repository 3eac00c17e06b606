// The shop (ShopUI) as a player reaches it from the menu's coin/diamond bar (PlayerAssetUI.OnClickAdd):
// props bought with coins or diamonds from the inventory, diamond packs through billing, which answers unpaid.
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// The taps that pass the privacy prompt and reach the menu, with FromMenu appending the
        /// test's own steps.
        /// </summary>
        static readonly string[] ToMenu = { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3" };
        static string[] FromMenu(params string[] lines) => ToMenu.Concat(lines).ToArray();

        // A save of this version (its first-start conversion done, the starting flyer given) with these coins and diamonds.
        static string Seed(int coins, int diamonds)
        {
            var dir = GameRun.NewDataDir();
            // Each saved value is a ["i", number] pair. Item 8 starts at 1, item 2 takes the coins
            // and item 1 the diamonds, and DATACONVERT marks the conversion as done.
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"),
                "{\"DATACONVERT\":[\"i\",\"1\"],\"item_count_8\":[\"i\",\"1\"],\"item_count_2\":[\"i\",\"" + coins + "\"],\"item_count_1\":[\"i\",\"" + diamonds + "\"]}");
            return dir;
        }

        [Fact]
        public void AStartFlyerIsBoughtWith2000CoinsAndBothCountsAreKept()
        {
            // Starting at 2500 coins with 1 flyer, buying one flyer leaves 500 coins and 2 flyers,
            // so it costs 2000. The second session must read the same two values back.
            var r = GameRun.RunIn(Seed(2500, 20), FromMenu("tap PlayerAssetUI.OnClickAdd", "tap ShopUI.OnClickSwitchBtn", "tap ShopUI.OnClickBuyStartFly", "show", "quit"));
            Assert.Contains("textStartFlyCount: \"已有:2\"", r.Output);
            Assert.Contains("textCoin: \"500\"", r.Output);
            var again = GameRun.RunIn(r.DataDir, "wait 5", "tap PlayerAssetUI.OnClickAdd", "tap ShopUI.OnClickSwitchBtn", "show", "quit");
            Assert.Contains("textStartFlyCount: \"已有:2\"", again.Output);
            Assert.Contains("textCoin: \"500\"", again.Output);
        }

        [Fact]
        public void AShieldFor5DiamondsIsNotBoughtWith3AndTheDiamondPageShows()
        {
            // "show PATH" prints one line for that node with its position and active flag, and no
            // child lines. The shield tap that follows, with only 3 diamonds, switches to the
            // diamond store and buys nothing.
            var r = GameRun.RunIn(Seed(1000, 3), FromMenu("tap PlayerAssetUI.OnClickAdd", "tap ShopUI.OnClickSwitchBtn",
                "show ShopUI/objPropContent", "tap ShopUI.OnClickBuyShield", "show", "quit"));
            Assert.Contains("UIRoot/ShopUI/objPropContent position=(0, 0, 0) rotation=(0, 0, 0) active=true", r.Output);
            Assert.DoesNotContain("    objPropContent", r.Output);
            Assert.Contains("textTitle: \"钻石商店\"", r.Output);
            Assert.Contains("textShieldCount: \"已有:0\"", r.Output);
            Assert.Contains("textDiamond: \"3\"", r.Output);
        }

        [Fact]
        public void ADiamondPackBoughtWithMoneyIsRefusedByBillingAndNothingIsGranted()
        {
            // With 20 diamonds, the first pack's buy button gets "购买失败". The diamonds stay at 20,
            // and the charge request is logged by the SDK.
            var r = GameRun.RunIn(Seed(1000, 20), FromMenu("tap PlayerAssetUI.OnClickAdd", "tap ShopItemUI.OnClickBuyButton", "show", "quit"));
            Assert.Contains("\"购买失败\"", r.Output);
            Assert.Contains("textDiamond: \"20\"", r.Output);
            Assert.Contains("DoCharge", File.ReadAllText(Path.Combine(r.DataDir, "gmgsdk.log")));
        }
    }
}
