// The endless role select on an online device ("internet": true in the SDK settings): an unbought role is offered for sale.
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts from a returning player's data twice, online and offline, moves to the next role and
    /// tries to start an endless run with it. Online, a 6-yuan pay dialog for 70 diamonds appears;
    /// the charge answers unpaid, so the role stays locked and no run begins. Offline, the start is
    /// refused with the not-bought message and role select is back on the first role.
    /// </summary>
    public class OnlineTests
    {
        [Fact]
        public void OnlineAnUnboughtRoleIsOfferedForSaleUnpaidItStaysLockedOfflineRoleSelectGoesBackToTheFirstRole()
        {
            GameRun.Result Run(bool online)
            {
                var dir = GameRun.ReturningDir("");
                File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), "{\"uid\":\"77\",\"internet\":" + (online ? "true" : "false") + "}");
                return GameRun.RunIn(dir, "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickNextRole", "wait 2",
                    "tap RoleUI.OnClickStartEndlessGame", "wait 1", "show", "tap PayConfirmDialog.OnClickOK", "wait 2", "show", "quit");
            }
            var on = Run(true);
            string[] screens = on.Output.Split("\nUIRoot\n");
            Assert.Contains("\n  PayConfirmDialog\n    textMessage: \"是否花费6元购买70钻石?\"", screens[0]);
            // No test switch is set here, so the charge is logged to the error stream with an
            // unpaid answer.
            Assert.Contains("DoCharge index=2 item=101 path=33 -> unpaid", on.Errors);
            // After the unpaid charge the same role is shown with its buy button, and no GameUI
            // appears.
            Assert.Contains("textDescribe: \"雷娜\"\n    transStarsFather\n    objBuyButton", screens[1]);
            Assert.DoesNotContain("  GameUI", screens[1]);
            var off = Run(false);
            Assert.Contains("当前人物尚未购买！", off.Output);
            Assert.Contains("textDescribe: \"鲁班七号\"", off.Output.Split("\nUIRoot\n")[0]);
        }
    }
}
