// The PK activity's avatar-and-nickname pages, which the game opens only online ("internet": true in the SDK settings).
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Runs one script twice, each in a new data directory whose sdk_settings.json differs only in
    /// the internet flag. Online, the PK activity shows the player's number and opens the avatar
    /// page, then the nickname page, and saves the typed name back into the settings file. Offline,
    /// the same taps lead straight to the monster model pane with no update pages.
    /// </summary>
    public class NickTests
    {
        [Fact]
        public void OnlineThePkActivityAsksForAvatarAndNicknameAndKeepsTheTypedNameAndOfflineItDoesNot()
        {
            // The two Backspaces clear the two-character nickname, and the keys B and O type the
            // new one, which is saved as "bo".
            string[] lines = { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_3", "wait 3",
                "tap RolesUI.EnterActivity", "wait 1", "tap DifficultyChoice.Close", "wait 1", "tap UIActivityListPanel.OnActivity2", "wait 1", "show",
                "tap UIAvatarButton.OnChoice", "tap UIUpdateActivityAvatarPanel.OnConfirm", "wait 1", "show",
                "tap labNickname", "key Backspace", "key Backspace", "key B", "key O", "tap UIUpdateActivityNickNamePanel.OnConfirm", "wait 1", "show", "quit" };
            GameRun.Result Run(string settings)
            {
                var dir = GameRun.NewDataDir();
                // The settings file is written before the game starts, so it is read at launch.
                File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), settings);
                return GameRun.RunIn(dir, lines);
            }
            var online = Run("{\"uid\":\"77\",\"nickName\":\"小熊\",\"internet\":true}");
            var offline = Run("{\"uid\":\"77\",\"nickName\":\"小熊\"}");
            // The leading "\n" lets the first dump's UIRoot line split off, so shows[1] to
            // shows[3] are the three dumps in order.
            var shows = ("\n" + online.Output).Split("\nUIRoot\n");
            Assert.Contains("labUID: \"编号:77\"", shows[1]);
            Assert.Contains("\n  UpdateActivityAvatarPanel\n", shows[1]);
            Assert.Contains("\n  UpdateActivityNickNamePanel\n    labNickname: \"小熊\"", shows[2]);
            Assert.DoesNotContain("UpdateActivityNickNamePanel", shows[3]);
            Assert.Contains("\n  MonsterModelShowPane\n", shows[3]);
            Assert.Contains("\"nickName\":\"bo\"", File.ReadAllText(Path.Combine(online.DataDir, "sdk_settings.json")));
            Assert.DoesNotContain("UpdateActivity", offline.Output);
            Assert.Contains("\n  MonsterModelShowPane\n", offline.Output);
        }
    }
}
