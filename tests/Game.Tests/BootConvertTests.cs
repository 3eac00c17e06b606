// The boot's one-time conversion of an old version's save (DataConvert), from the start.
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class BootConvertTests
    {
        static readonly string[] ToRoleSelect = { "wait 3", "tap SkipCGPanel.OnClickSkip", "tap MainUI.StartGame StartGame_1", "wait 3",
            "tap DailyLoginPanel.OnClose", "tap RolesUI.ResetClick", "tap RolesUI.NextBtnClick", "wait 1", "show" };

        // An old save's coins (5000), diamonds (88), bought role 1 at level 2 and nickname are in the game after the first
        // start; a second start converts nothing again.
        [Fact]
        public void AnOldSaveIsMovedOverOnce()
        {
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"isGuide\":[\"i\",\"1\"],\"isAgreePrivacy\":[\"i\",\"1\"]," +
                "\"coinReg\":[\"s\",\"" + MD5Code.Encode("5000") + "\"],\"diamondReg\":[\"s\",\"" + MD5Code.Encode("88") + "\"]," +
                "\"boughtRole1\":[\"i\",\"1\"],\"curLife1\":[\"i\",\"2\"],\"NickName\":[\"s\",\"Old%20Bear\"]}");
            foreach (var r in new[] { GameRun.RunIn(dir, ToRoleSelect), GameRun.RunIn(dir, ToRoleSelect) })
            {
                Assert.Contains("labCoin: \"5000\"", r.Output);
                Assert.Contains("labDiamond: \"88\"", r.Output);
                Assert.Contains("labTitle: \"雷娜\"", r.Output);
                Assert.Contains("labLevel: \"LV.2\"", r.Output);
                Assert.Equal("Old Bear", ChallengeNick(dir));
            }
        }

        // A new player's starting coins and diamonds are given once: 1000 and 20 in the menu, at each start.
        [Fact]
        public void ANewPlayersStartingCountsAreGivenOnce()
        {
            var first = GameRun.Run("wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap SkipCGPanel.OnClickSkip", "show");
            var again = GameRun.RunIn(first.DataDir, "wait 3", "tap SkipCGPanel.OnClickSkip", "show");
            foreach (var r in new[] { first, again })
            {
                Assert.Contains("textCoin: \"1000\"", r.Output);
                Assert.Contains("textDiamond: \"20\"", r.Output);
            }
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(first.Errors + again.Errors, "do DataConvert"));
        }

        static string ChallengeNick(string dir)
        {
            var saved = GameRun.Saved(dir);
            return saved.TryGetValue("PK_NickName", out var v) ? MD5Code.Decode(v[1]) : null;
        }
    }
}
