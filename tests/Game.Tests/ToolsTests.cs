// Jobs 19, 20, 21: the editor and test tools, the UUnit runner, analytics.
using System;
using System.Linq;
using PlayFab.UUnit;
using Platform;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Drives the game through the Play harness to check the editor and test tools. The bowler
    /// editor's Set Value copies the target's position into the first pace bowler's pitch point,
    /// and the ClearPlayerPrefs flag empties saved prefs. The UUnit runner's logged summary must
    /// count SampleCase's three cases. The analytics reports must match a scripted menu and match
    /// run exactly.
    /// </summary>
    public class ToolsTests
    {
        [Fact]
        public void EditorTools_SetValueKeepsTheTargetAsPitchPoint_ClearPlayerPrefsEmptiesPrefs()
        {
            // Best is seeded at 37 so that clearing later has a value to drop to 0.
            Play p = Play.Match(dir: Play.NewDir("{\"Int\":{\"Tutorials\":1,\"Best\":37}}"));
            var target = new Vector3(0.2f, 0f, -5f);
            Play.Find<EditorScript>()._BowlerTarget.position = target;
            p.Run("click Set Value");
            Assert.Equal(target, BowlerEditor.mInstance._Mode[0]._PaceBowler[0]._V3PitchPosition);

            Assert.Equal(37, p.Pref("Best"));
            Play.Find<ClearPlayerPrefs>()._Clear = true;
            // The wipe happens during a later update, so time must pass before the read.
            p.Run("wait 0.1");
            Assert.Equal(0, p.Pref("Best"));
        }

        /// <summary>
        /// Each case ends a different way (return, throw, skip), giving one of each count in the
        /// summary.
        /// </summary>
        public class SampleCase : UUnitTestCase
        {
            [UUnitTest] public void Adds() { if (1 + 1 != 2) throw new Exception("sum"); }
            [UUnitTest] public void Fails() { throw new InvalidOperationException("on purpose"); }
            [UUnitTest] public void Skips() { throw new UUnitSkipException(); }
        }

        [Fact]
        public void UUnit_RunsEachTestOnePerFrameAndLogsTheSummary()
        {
            var p = new Play();
            // At 0.04 seconds the runner has not finished, so no summary is logged yet.
            p.Run("wait 0.04");
            Assert.DoesNotContain("UUnit:", p.Log.ToString());
            p.Run("wait 0.1");
            // Carriage returns are stripped so the newline match holds on any platform.
            Assert.Contains("UUnit: 3 run, 1 passed, 1 failed, 1 skipped\nSampleCase.Fails failed: InvalidOperationException: on purpose", p.Log.ToString().Replace("\r", ""));
        }

        [Fact]
        public void Analytics_ScreensAndEventsAreReported()
        {
            Play p = Play.Menu();
            p.Run("click LoginButton", "click InviteAllButton", "click PlayButton", "wait 0.2", "click BackGround", "wait 0.2", "click BackGround");
            p.Hit();
            p.Run("wait 3");
            // Assert.Equal compares the whole sequence, so any extra, missing or reordered report
            // fails.
            Assert.Equal(new[] { "screen MainPage", "event HomePageInvite", "event GamePlayPlay", "screen Missions", "event BallScore 6" }, Analytics.Reports);
        }
    }
}
