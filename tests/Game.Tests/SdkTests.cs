// The publisher's SDK side: the stand-in SDK, the ServerLib adapters (009) and the game's hand-over (AldeniaManager, ServerData, SDKManager).
using System;
using System.IO;
using System.Linq;
using ServerLib_LOG;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test. The constructor writes the settings file, deletes
    /// the old SDK log and initialises the SDK, and Dispose deletes the settings file again.
    /// </summary>
    public class SdkTests : IDisposable
    {
        const string Settings = "{\"uid\":\"77\",\"channelId\":\"0000000\",\"nickName\":\"小熊\",\"params\":{\"isOpenRoleBtn\":1,\"speed\":\"0.5\"}}";
        static string Folder => Application.persistentDataPath;
        /// <summary>
        /// Reads the SDK log from the process's data folder, or an empty string if no log has been
        /// written yet.
        /// </summary>
        static string SdkLog => File.Exists(Path.Combine(Folder, "gmgsdk.log")) ? File.ReadAllText(Path.Combine(Folder, "gmgsdk.log")) : "";

        public SdkTests()
        {
            File.WriteAllText(Path.Combine(Folder, "sdk_settings.json"), Settings);
            File.Delete(Path.Combine(Folder, "gmgsdk.log"));
            GMGSDK.Init(null);
        }

        public void Dispose() => File.Delete(Path.Combine(Folder, "sdk_settings.json"));

        [Fact]
        public void ThePlayLogOfARunReachesTheSdkLog()
        {
            var log = new Log_GP();
            // The first call, with -100 in the tenth argument, is logged as a run start. The
            // second is logged as a game over, with its win, resurrect, distance, score, time and
            // coin taken from the arguments.
            log.sendPlayLog("", 0, 0, 0, 0, 1, 0, "", 0, -100, "", 0, 0);
            log.sendPlayLog("", 1200, 0, 35, 480, 1, 1, "", 0, 1, "", 60, 0);
            Assert.Contains("StartGameLog", SdkLog);
            Assert.Contains("GameOverLog win=True resurrect=1 distance=480 score=1200 time=60 coin=35", SdkLog);
        }

        /// <summary>
        /// The taps that pass the privacy prompt and reach the menu. FromMenu prefixes them and
        /// runs in a fresh data folder.
        /// </summary>
        static readonly string[] ToMenu = { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3" };
        static GameRun.Result FromMenu(params string[] lines) => GameRun.Run(ToMenu.Concat(lines).ToArray());

        [Fact]
        public void TheRemoteConfigShowsOrHidesTheMenusRoleButton()
        {
            // The default run has the role button QBBtn. A run whose settings set isOpenRoleBtn to
            // 0 shows m_PlayerAsset and no QBBtn.
            var on = FromMenu("show", "quit");
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "sdk_settings.json"), "{\"uid\":\"77\",\"params\":{\"isOpenRoleBtn\":0}}");
            var off = GameRun.RunIn(dir, ToMenu.Concat(new[] { "show", "quit" }).ToArray());
            Assert.Contains("\n    QBBtn\n", on.Output);
            Assert.Contains("\n    m_PlayerAsset\n", off.Output);
            Assert.DoesNotContain("\n    QBBtn\n", off.Output);
        }

        [Fact]
        public void TheMenusCodeRedeemPanelPromptsForAnEmptyCodeAndATypedCodeIsRefused()
        {
            // The first confirm has an empty code and gets the prompt. The typed keys come out as
            // "vip9", because the 8 is erased by Backspace before the 9.
            var r = FromMenu("tap MainUI.ShowInputCode", "tap InputCodeUI.OnSure", "show",
                "tap inputText", "key V", "key I", "key P", "key Alpha8", "key Backspace", "key Alpha9", "show", "tap InputCodeUI.OnSure", "show", "quit");
            Assert.Contains("m_PlayerUid: \"用户编号:10001\"", r.Output);
            Assert.Contains("\"请输入兑换码！\"", r.Output);
            Assert.Contains("inputText: \"vip9\"", r.Output);
            Assert.Contains("getCDKey vip9 -> refused", File.ReadAllText(Path.Combine(r.DataDir, "gmgsdk.log")));
            // The refusal text must appear after the dump holding "vip9", so it answers the second
            // confirm and not the first.
            Assert.Contains("\"" + GMGSDKUser.CDKeyRefused + "\"", r.Output.Split("inputText: \"vip9\"").Last());
        }

        [Fact]
        public void TheVideoForDiamondsInRoleSelectSaysNoneIsReadyAndGrantsNothing()
        {
            var r = FromMenu("tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnclickGMGVideoBtn", "show", "tap RoleUI.OnClose", "wait 1", "show", "quit");
            Assert.Contains("\"视频未加载完毕或播放失败!\"", r.Output);
            // The last dump, taken after leaving role select, still shows 20 diamonds.
            Assert.Contains("textDiamond: \"20\"", r.Output.Split("UIRoot\n").Last());
        }

        [Fact]
        public void TheMenusExitButtonAsksTheSdkToExit()
        {
            var r = FromMenu("show", "tap MainUI.OnClose", "show", "quit");
            Assert.Contains("[GMGSDK] ExitGame", File.ReadAllText(Path.Combine(r.DataDir, "gmgsdk.log")));
            // The second "show" prints no tree after the exit, so "UIRoot" occurs only once in the
            // output.
            Assert.Single(r.Output.Split('\n'), l => l == "UIRoot");
        }
    }
}
