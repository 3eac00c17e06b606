// The test harness: runs the built program (Game.dll) as its own process, types the player's commands on its
// standard input and returns what it printed (the screen) and its standard error (for diagnostics).
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class GameRun
    {
        /// <summary>The inventory for in-process tests, with the boot managers the pay pipeline needs.</summary>
        public static ItemManager Items
        {
            get
            {
                if (ItemManager.instance == null || PaymentManager.instance == null || UIManager.instance == null)
                {
                    var boot = new UnityEngine.GameObject("TestsBoot");
                    boot.AddComponent<UIManager>();
                    boot.AddComponent<MusicManager>();
                    boot.AddComponent<ItemManager>();
                    boot.AddComponent<PaymentManager>();
                }
                if (PaymentManager.instance.paymentSdk == null) PaymentManager.instance.paymentSdk = new ServerLib_PAY.PAY_GP();
                return ItemManager.instance;
            }
        }

        public sealed class Result
        {
            public string Output = "", Errors = "", DataDir = "";
            public int ExitCode;
            public override string ToString() => Output + "\n--- stderr ---\n" + Errors;
        }

        /// <summary>A fresh, empty GAME_DATA folder.</summary>
        public static string NewDataDir()
        {
            var d = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>Starts the program with a fresh GAME_DATA folder and types the lines.</summary>
        public static Result Run(params string[] lines) => RunIn(NewDataDir(), lines);

        /// <summary>Starts the program on the given GAME_DATA folder (a restart, when it is a previous Result's DataDir).</summary>
        public static Result RunIn(string dataDir, params string[] lines) => RunIn(dataDir, false, lines);

        /// <summary>The same, started as the editor (--editor) when editor is true.</summary>
        public static Result RunIn(string dataDir, bool editor, params string[] lines)
        {
            var psi = new ProcessStartInfo("dotnet", "\"" + GameDll() + "\"" + (editor ? " --editor" : ""))
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                UseShellExecute = false, WorkingDirectory = dataDir,
            };
            psi.Environment["GAME_DATA"] = dataDir;
            using var p = Process.Start(psi);
            var outTask = p.StandardOutput.ReadToEndAsync();
            var errTask = p.StandardError.ReadToEndAsync();
            try
            {
                foreach (var l in lines) p.StandardInput.WriteLine(l);
                p.StandardInput.Close();
            }
            catch (IOException) { }
            if (!p.WaitForExit(120000))
            {
                p.Kill(true);
                p.WaitForExit();
                throw new TimeoutException("the game did not end within 120 s\n" + outTask.Result + "\n--- stderr ---\n" + errTask.Result);
            }
            return new Result { Output = outTask.Result, Errors = errTask.Result, ExitCode = p.ExitCode, DataDir = dataDir };
        }

        /// <summary>A player who has agreed to the privacy terms and done the first-run guide.</summary>
        public const string Returning = "\"isGuide\":[\"i\",\"1\"],\"isAgreePrivacy\":[\"i\",\"1\"]";
        /// <summary>From the menu into role select, and an endless run started there (the intro takes about 10 s).</summary>
        /// <summary>The saved values (playerprefs.json) in a GAME_DATA folder: each key's kind and value.</summary>
        public static System.Collections.Generic.Dictionary<string, string[]> Saved(string dataDir) =>
            System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string[]>>(File.ReadAllText(Path.Combine(dataDir, "playerprefs.json")));

        /// <summary>After ToRun with a returning player (PlayEndlessTimer 3): the right lane through scene 1, the keyboard's A
        /// away from the boss's first bomb; the runner beats the boss in the middle lane and comes to scene 2's roads.</summary>
        public static readonly string[] PastTheBoss = { "key RightArrow", "wait 104.4", "key A", "wait 90" };

        public static readonly string[] ToRun = { "wait 3", "tap MainUI.OnClickStartGameEndLess", "wait 1", "tap RoleUI.OnClickStartEndlessGame", "wait 14" };

        /// <summary>A returning player's endless run, with more saved values (prefs: ",\"key\":[...]") and the lines typed in it.</summary>
        public static Result Play(string prefs, params string[] lines) => RunIn(ReturningDir(prefs), ToRun.Concat(lines).ToArray());

        /// <summary>A fresh GAME_DATA folder whose saved values are a returning player's, with more (prefs: ",\"key\":[...]").</summary>
        public static string ReturningDir(string prefs)
        {
            var dir = NewDataDir();
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{" + Returning + prefs + "}");
            return dir;
        }

        /// <summary>The numbers that a label shows on the screen, in order.</summary>
        public static int[] Values(string screen, string label) =>
            Regex.Matches(screen, label + ": \"(-?\\d+)m?\"").Select(m => int.Parse(m.Groups[1].Value)).ToArray();

        /// <summary>The positions (x, y, z) that `show PATH` printed for PATH, in order.</summary>
        public static float[][] Positions(string output, string path) =>
            Regex.Matches(output, "^(?:\\S*/)?" + Regex.Escape(path) + @" position=\(([^)]*)\)", RegexOptions.Multiline)
                .Select(m => m.Groups[1].Value.Split(',').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToArray();

        /// <summary>One axis of the positions that `show PATH` printed for PATH.</summary>
        public static float[] Position(string output, string path, int axis) => Positions(output, path).Select(p => p[axis]).ToArray();

        static string GameDll()
        {
            var here = AppContext.BaseDirectory;
            var local = Path.Combine(here, "Game.dll");
            if (File.Exists(local) && File.Exists(Path.Combine(here, "Game.runtimeconfig.json"))) return local;
            for (var d = new DirectoryInfo(here); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.csproj")))
                {
                    var found = Directory.EnumerateFiles(Path.Combine(d.FullName, "bin"), "Game.runtimeconfig.json", SearchOption.AllDirectories)
                        .Select(f => Path.Combine(Path.GetDirectoryName(f), "Game.dll")).Where(File.Exists)
                        .OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
                    if (found != null) return found;
                }
            return local;
        }
    }
}
