// The flip-card screen (CardUI) from the menu's card button: one flipped card rewards, collect-all pays 50 diamonds.
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class CardTests
    {
        /// <summary>
        /// Agrees to the privacy prompt, opens the card screen, shows it, flips one card and shows
        /// again; the test's own lines follow, then quit.
        /// </summary>
        static string[] FromMenu(params string[] lines) =>
            new[] { "wait 2", "tap UserPrivacyUI.OnclickAgreement", "wait 3", "tap MainUI.ShowCardUI", "show", "tap CardItemUI.OnClick", "wait 3", "show" }
                .Concat(lines).Append("quit").ToArray();
        /// <summary>
        /// Each show dump follows a UIRoot line, so tests index from the end (s[^1] is the last
        /// show) and earlier output does not matter.
        /// </summary>
        static string[] Screens(GameRun.Result r) => r.Output.Split("\nUIRoot\n");
        /// <summary>
        /// The card screen's contents: lines after the "  CardUI" line while they are indented at
        /// least four spaces; empty if CardUI is absent.
        /// </summary>
        static string Cards(string screen) => string.Join("\n", screen.Split('\n').SkipWhile(l => l != "  CardUI").Skip(1).TakeWhile(l => l.StartsWith("    ")));
        static int Count(string s, string what) => s.Split('\n').Count(l => l.Trim() == what);
        /// <summary>
        /// Parses the quoted text of the first six-space textDiamond line, so textDiamond: "120"
        /// gives 120; throws if no line matches.
        /// </summary>
        static int Diamonds(string screen) => int.Parse(screen.Split('\n').First(l => l.StartsWith("      textDiamond: ")).Split('"')[1]);

        [Fact]
        public void AFlippedCardRewardsItselfAndCollectAllPays50DiamondsForTheOtherFive()
        {
            var dir = GameRun.NewDataDir();
            File.WriteAllText(Path.Combine(dir, "playerprefs.json"), "{\"item_count_2\":[\"i\",\"1000\"],\"item_count_1\":[\"i\",\"60\"]}");
            var s = Screens(GameRun.RunIn(dir, FromMenu("tap CardUI.CollectionAll", "show", "wait 3", "tap CardUI.OnClose", "show")));
            // The four shows, oldest first: the screen opened, one card flipped, after
            // collect-all, after close.
            Assert.Equal(6, Count(Cards(s[^4]), "objBack"));
            Assert.Contains("textDiamond: \"x50\"", s[^4]);
            Assert.Equal(1, Count(Cards(s[^3]), "objGot"));
            Assert.Contains("objCollectAllBtn", Cards(s[^3]));
            Assert.Equal(6, Count(Cards(s[^2]), "objGot"));
            Assert.DoesNotContain("objCollectAllBtn", Cards(s[^2]));
            Assert.Equal(5, s[^2].Split('\n').Count(l => l.StartsWith("    Item: ")));
            // A reward line ending in x30" adds 30, taken from the text after the x.
            int won = s[^2].Split('\n').Where(l => l.StartsWith("    Item: \"钻石 x")).Sum(l => int.Parse(l.Split('x')[1].TrimEnd('"')));
            // For example, 100 before, 50 spent and 30 won gives 80.
            Assert.Equal(Diamonds(s[^3]) - 50 + won, Diamonds(s[^2]));
            Assert.DoesNotContain("  CardUI\n", s[^1]);
        }

        [Fact]
        public void CollectAllWith20DiamondsGoesToBillingWhichAnswersUnpaid()
        {
            var s = Screens(GameRun.Run(FromMenu("tap CardUI.CollectionAll", "show")));
            Assert.Contains("钻石不足，需要50", s[^1]);
            // Still only the first flipped card, so the refused collect-all turned nothing over.
            Assert.Equal(1, Count(Cards(s[^1]), "objGot"));
            Assert.DoesNotContain("GMGVideoBtn", Cards(s[^1]));
        }
    }
}
