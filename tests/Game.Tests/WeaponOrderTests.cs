// The weapon screen from role select (WeaponUI with its three stages) and the order that a paid evolution on the level
// page's upgrade station records for the SDK's missed-order answer (MissionOrderCensor on the boot root).
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class WeaponOrderTests
    {
        static GameRun.Result Weapons(params string[] lines)
        {
            var dir = GameRun.ReturningDir("");
            return GameRun.RunIn(dir, new[] { "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_1", "wait 3",
                "tap RolesUI.OpenWeaponUI", "wait 1", "show" }.Concat(lines).ToArray());
        }

        // Each stage shows its weapon's name, level and attack; an upgrade of the first shows its new level.
        [Fact]
        public void AWeaponUpgradeShowsTheNewLevel()
        {
            var r = Weapons("tap WeaponUI.OnClickUpgrade", "wait 1", "show");
            var shows = r.Output.Split("\nUIRoot\n");
            Assert.Contains("m_weaponName: \"鲁班七号之刃\"\n      m_lv: \"1/5\"\n      m_fight: \"100\"\n      m_attack: \"10\"", shows[0]);
            Assert.Contains("m_weaponName: \"鲁班七号神兵\"", shows[0]);
            Assert.Contains("m_weaponName: \"鲁班七号之刃\"\n      m_lv: \"2/5\"\n      m_fight: \"140\"\n      m_attack: \"14\"", shows[1]);
            Assert.DoesNotContain("Exception", r.Errors);
        }

        // The SDK's missed-order answer (none) reaches MissionOrders at the start; on the level page's upgrade station a
        // weapon evolution records its order ("1_" and the role) before the payment, which goes to billing for the lacking
        // diamonds and is refused.
        [Fact]
        public void TheUpgradeStationRecordsAnEvolutionsOrderBeforeBilling()
        {
            var dir = GameRun.ReturningDir("");
            var r = GameRun.RunIn(dir, "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_2", "wait 3", "tap DailyLoginPanel.OnClose",
                "tap RolesUI.StartGame", "wait 1", "tap DifficultyChoice.SetDifficult", "tap DifficultyChoice.Close", "wait 1", "tap RolesUI.StartGame", "wait 1",
                "tap ModelLevel_Gamelevel.OnClickLevel 1", "wait 1", "tap ModelLevelMapShowPanel.OnClickWeapon", "wait 1",
                "tap CustomPassUI.OnClickEvolution", "wait 1", "show", "tap PayConfirmDialog.OnClickOK", "wait 1");
            Assert.Contains("MissionOrders:{}", r.Errors);
            var saved = GameRun.Saved(r.DataDir);
            Assert.Equal("1_1", saved["RecordForCharge1"][1]);
            Assert.Contains("Text: \"钻石不足，需要120\"", r.Output);
            Assert.Contains("DoCharge index=3 item=851", r.Errors);
            Assert.DoesNotContain("Exception", r.Errors);
        }
    }
}
