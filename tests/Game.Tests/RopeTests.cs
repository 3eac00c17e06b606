// The rope swing (RopeFlapTrigger, PlayerRopeFlap): met at the end of the first endless run's rope tutorial road, with
// its tutorial (TutorialStart, the guide asking for a held touch), swung on a touch held over frames (Scoll), then left.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class RopeTests
    {
        const string Model = "Player/Player_100(Clone)";

        // The model's place (y, z) and clip at each `show` of it in one stretch of the screen.
        static (float y, float z, string clip)[] Runner(string screen) =>
            GameRun.Position(screen, Model, 1).Zip(GameRun.Position(screen, Model, 2),
                Regex.Matches(screen, Regex.Escape(Model) + " position=[^\n]*").Select(m => Regex.Match(m.Value, @"playing=(\S+)").Groups[1].Value))
            .Select(t => (t.First, t.Second, t.Third)).ToArray();

        [Fact]
        public void TheFirstRunMeetsTheRopeWithItsTutorialAndAHeldTouchSwingsTheRunnerAcross()
        {
            // A first endless run in the right lane; on the rope road's last coin row the runner takes the middle lane
            // (clear of the high-jump pad) and runs on to the rope.
            var r = GameRun.Play("", "key RightArrow", "wait 89", "key LeftArrow", "wait 8.2", "show", "show " + Model,
                "hold 0.8", "show", "show " + Model, "wait 0.5", "show " + Model, "hold 1.5", "show", "show " + Model, "wait 3", "show " + Model);
            var s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            Assert.True(s.Length == 3, r.ToString());
            // The rope's jump: at its top the tutorial's guide asks for a held touch (its press panel); no rope yet.
            Assert.Matches("\nRope_2_1_[0-9.]+\n", s[0]);
            Assert.Contains("\n  GuideUI\n    pressPanel\n", s[0]);
            Assert.DoesNotContain("\n  藤蔓绳子\n", s[0]);
            var top = Runner(s[0])[0];
            Assert.True(top.y > 5 && top.clip.StartsWith("Jump"), r.ToString());
            // Held, the touch throws the rope and the runner swings; let go too early in the tutorial, the swing waits
            // (the runner hangs still) and the guide asks again.
            Assert.Contains("\n  藤蔓绳子\n", s[1]);
            Assert.Contains("\n  GuideUI\n    pressPanel\n", s[1]);
            var hung = Runner(s[1]);
            Assert.True(hung[0].z > top.z && hung[0].z == hung[1].z && hung[0].y == hung[1].y, r.ToString());
            // Held long enough, the swing carries the runner across and lets go: the guide is gone, the runner flies on
            // and lands, then runs on.
            Assert.DoesNotContain("GuideUI\n    pressPanel", s[2]);
            var (off, on) = (Runner(s[2])[0], Runner(s[2])[1]);
            Assert.True(off.z > hung[0].z + 15 && off.y > 0 && off.clip.StartsWith("荡绳子_松开绳子后"), r.ToString());
            Assert.True(on.z > off.z && on.y == 0 && on.clip == "Run", r.ToString());
            Assert.DoesNotContain("Exception", r.Errors);
        }

        // No floor under the swing: a first run that does not hold at the rope falls and dies there, is revived at the
        // jump's top (the tutorial's own revive, no revive panel) with the guide asking again, and a hold then swings it across.
        [Fact]
        public void AMissedHoldFallsAndDiesAndTheGuideAsksAgainUntilTheSwing()
        {
            var r = GameRun.Play("", "key RightArrow", "wait 89", "key LeftArrow", "wait 10.2", "show", "show " + Model,
                "wait 2.5", "show", "show " + Model, "hold 2.3", "wait 2", "show", "show " + Model);
            var s = r.Output.Split("UIRoot\n").Skip(1).ToArray();
            var (dead, revived, on) = (Runner(s[0])[0], Runner(s[1])[0], Runner(s[2])[0]);
            Assert.True(dead.y < 0 && dead.clip == "DieFalloff", r.ToString());
            Assert.DoesNotContain("ResurrectionUI", s[0] + s[1]);
            Assert.Contains("\n  GuideUI\n    pressPanel\n", s[1]);
            Assert.True(revived.y == 10 && revived.z == dead.z, r.ToString());
            Assert.DoesNotContain("GuideUI\n    pressPanel", s[2]);
            Assert.True(on.z > revived.z + 30 && on.y == 0 && on.clip == "Run", r.ToString());
        }
    }
}
