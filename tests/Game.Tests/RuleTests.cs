// The rules the jobs rest on, each checked on the live game: a returning player's match through the host's Session,
// the rule's script reached as the game's own callers reach it.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RuleTests
    {
        // A match of a player with these PlayerPrefs ints ("\"Key\":1,...") and, when given, this cloud save on the device.
        static Play Match(string ints = null, string userData = null)
        {
            string prefs = "{\"Int\":{\"Tutorials\":1" + (ints == null ? "" : "," + ints) + "}"
                + (userData == null ? "" : ",\"String\":{\"CPlayFabUserData\":" + JsonSerializer.Serialize(userData) + "}") + "}";
            Play p = Play.Match(dir: Play.NewDir(prefs));
            p.Run("wait 0.1");
            return p;
        }

        static GameHandler GH { get { return GameHandler.instance; } }
        static MissionHandler MH { get { return MissionHandler.Instance; } }
        static GamePlayCanvas Canvas { get { return GameObject.Find("GamePlayCanvas").GetComponent<GamePlayCanvas>(); } }

        // The delivery played with a straight swipe as it reaches the batsman: the ball just hit, before it lands.
        static BallHandler Hit(Play p)
        {
            p.Run("waitball", "swipe 0 200");
            BallHandler ball = BowlerHandler.instance._GoGeneratedBall.GetComponent<BallHandler>();
            Assert.Equal(eBallState.HittedByBat, ball._BallState);
            Assert.False(ball._CurrentBallStats._IsBallPitchedOnGround);
            ball.CancelInvoke();
            return ball;
        }

        // ---- MissionHandler: goals get the match's stats as the game hands them over (UpdateInDataMission, then the
        // check each ball's end runs) ----

        // Set 4, goal 2 "Score 20 runs in 12 balls": at least the runs within at most the balls (6 an over); the pop-up
        // shows the goal's name.
        [Theory]
        [InlineData(20, 2, 0, true)]
        [InlineData(19, 2, 0, false)]
        [InlineData(20, 2, 1, false)]
        public void MissionScoreInBallCount_RunsWithinBalls(int runs, int overs, int balls, bool done)
        {
            Match("\"TotalMissionSetCompleted\":3");
            GH._iTotalScore = runs; GH._iOverCount = overs; GH._iBallCount = balls;
            GH.UpdateInDataMission();
            MH.CheckMissionStatsAtGamePlay();
            Assert.True(MH._Mission.Take(3).All(m => m._MissionPack.All(g => g._Completed)));
            Assert.Equal(done, MH._Mission[3]._MissionPack[1]._Completed);
            Assert.Equal(done, Canvas._gMissionBar.activeSelf);
            Assert.Equal(done ? "SCORE 20 RUNS IN 12 BALLS" : "", Canvas._tMissionText.text);
        }

        // Set 5, goal 3 "Get out on the 12th ball": only the exact ball count, not any later one.
        [Theory]
        [InlineData(12, true)]
        [InlineData(13, false)]
        public void MissionPerfectOutCount_ExactBall(int balls, bool done)
        {
            Match("\"TotalMissionSetCompleted\":4");
            GH._iOverCount = balls / 6; GH._iBallCount = balls % 6;
            GH.UpdateInDataMission();
            MH.CheckMissionStatsAtGamePlay();
            Assert.Equal(done, MH._Mission[4]._MissionPack[2]._Completed);
        }

        // At game over the set advances only when all its goals are done: then the new set's flags start clear and the
        // mission-period totals restart at 0 (all-time ones kept); otherwise each goal's flag is kept. A restart
        // restores either.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MissionSet_AdvancesOnlyWhenEveryGoalIsDone(bool four)
        {
            Play p = Match("\"TotalGameScore\":40,\"TotalRunScoredAll\":90");
            GH._iTotalScore = 10; GH._iOverCount = 1; GH._iNumberOfFours = four ? 1 : 0;
            GH.UpdateInDataMission();
            GuiHandler.instance.LoadGameOverMissionCanvas(true);
            p.Run("wait 0.1");
            Assert.Equal(four ? 1 : 0, PlayerPrefs.GetInt("TotalMissionSetCompleted"));
            Assert.Equal(four ? new[] { 0, 0, 0 } : new[] { 1, 0, 1 }, Enumerable.Range(0, 3).Select(i => PlayerPrefs.GetInt("CurrentFirstMission" + i)));
            Assert.Equal(four ? 0 : 40, PlayerPrefs.GetInt("TotalGameScore"));
            Assert.Equal(90, PlayerPrefs.GetInt("TotalRunScoredAll"));

            string show = Play.Menu(dir: p.Dir).Run("click PlayButton", "wait 0.2", "show");
            Assert.Equal(four ? "MISSION SET 2" : "MISSION SET 1", Play.Text(show, "MissionSet"));
            Assert.Equal(four ? 1 : 0, MH._TotalCompletedMissionCount);
            Assert.Equal(four ? new[] { true, true, true, false, false, false } : new[] { true, false, true, false, false, false },
                MH._Mission[0]._MissionPack.Concat(MH._Mission[1]._MissionPack).Select(g => g._Completed));
        }

        // The last set, all done, stays the current one at game over (7 sets done before it), and a count saved past the
        // table (8) reads as that set.
        [Theory]
        [InlineData(7)]
        [InlineData(8)]
        public void MissionSet_TheLastSetStays(int saved)
        {
            Play p = Match("\"TotalMissionSetCompleted\":" + saved + ",\"CurrentFirstMission0\":1,\"CurrentFirstMission1\":1,\"CurrentFirstMission2\":1");
            GuiHandler.instance.LoadGameOverMissionCanvas(true);
            string end = p.Run("wait 0.1", "show");
            Assert.Equal("MISSION SET 8", Play.Text(end, "MissionSet"));
            Assert.Equal("DONE", Play.Text(end, "Done3"));
            Assert.Equal(7, MH._TotalCompletedMissionCount);
        }

        // ---- GameHandler ----

        // A six adds to the run of sixes and ends the run of fours (a four the reverse), any other ball ends both; the
        // missions get the best run of the match, so "2 sixes in a row" holds after the run has ended.
        [Fact]
        public void Streaks_BestRunReachesMissions()
        {
            Match("\"TotalMissionSetCompleted\":3");
            Action<int> ball = runs => { GH.UpdateContinuallySix(runs == 6); GH.UpdateContinuallyFour(runs == 4); };
            foreach (int r in new[] { 6, 6, 4 }) ball(r);
            Assert.Equal(new[] { 0, 1, 2, 1 }, new[] { GH._ContinuallySix, GH._ContinuallyFour, GH._MaximumContinuallySix, GH._MaximumContinuallyFour });
            foreach (int r in new[] { 6, 6, 6, 1 }) ball(r);
            Assert.Equal(new[] { 0, 0, 3, 1 }, new[] { GH._ContinuallySix, GH._ContinuallyFour, GH._MaximumContinuallySix, GH._MaximumContinuallyFour });
            GH.UpdateInDataMission();
            MH.CheckMissionStatsAtGamePlay();
            Assert.Equal(3, MH._ContinuallySix);
            Assert.True(MH._Mission[3]._MissionPack[0]._Completed);
        }

        // After each ball: 50 counts one half-century, 100 turns it into a century, each once an innings, on top of
        // the kept counts; a game over ("out") begins the next innings of the run.
        [Theory]
        [InlineData("49 50", 4, 1)]
        [InlineData("50 99", 4, 1)]
        [InlineData("50 100 100", 3, 2)]
        [InlineData("50 out 50", 5, 1)]
        public void HalfCenturyAndCentury_OncePerInnings(string totals, int half, int century)
        {
            Play p = Match("\"HalfCentury\":3,\"Century\":1");
            foreach (string t in totals.Split(' '))
                if (t == "out") { GuiHandler.instance.LoadGameOverMissionCanvas(true); p.Run("wait 0.1"); }
                else { GH._iTotalScore = int.Parse(t); GH.CenturyStatusUpdate(); }
            Assert.Equal(half, PlayerPrefs.GetInt("HalfCentury"));
            Assert.Equal(century, PlayerPrefs.GetInt("Century"));
        }

        // ---- BallHandler ----

        // A hit ball that ends inside the ground scores its ground distance from the nearer wicket / 20, cut down; 1-3
        // runs also go to their own tallies; with double score on the total gets twice the runs.
        [Theory]
        [InlineData(19.9f, 0, false)]
        [InlineData(20.1f, 1, false)]
        [InlineData(40.1f, 2, true)]
        [InlineData(60.1f, 3, false)]
        public void HitBall_RunsFromDistance(float distance, int runs, bool doubled)
        {
            Play p = Match("\"TotalGameScore\":30,\"TotalTwoRuns\":4");
            GH._bDoubleScore = doubled;
            BallHandler ball = Hit(p);
            Rigidbody rb = ball.GetComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.velocity = Vector3.zero;
            ball.transform.position = new Vector3(-distance, 10f, -10f);
            ball.Invoke("CustomDestroy", 0f);
            p.Run("wait 0.1");
            int total = doubled ? 2 * runs : runs;
            Assert.True(BowlerHandler.instance._GoGeneratedBall == null);
            Assert.Equal(total, GH._iTotalScore);
            Assert.Equal(30 + total, PlayerPrefs.GetInt("TotalGameScore"));
            Assert.Equal(new[] { runs == 1 ? 1 : 0, runs == 2 ? 5 : 4, runs == 3 ? 1 : 0 },
                new[] { "One", "Two", "Three" }.Select(k => PlayerPrefs.GetInt("Total" + k + "Runs")));
            Assert.Equal(runs.ToString(), Canvas._tBalls[0].text);
            Assert.Equal(total.ToString(), Canvas._TMainScoreTxt.text);
        }

        // A hit ball reaching the boundary before it lands is a six, after landing a four; each counted once, in the
        // match and the kept totals.
        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void HitBall_SixInTheAir_FourAfterLanding(bool landed, bool doubled)
        {
            Play p = Match("\"TotalGameScore\":30,\"TotalSixCount\":2,\"TotalFourCount\":5");
            GH._bDoubleScore = doubled;
            BallHandler ball = Hit(p);
            ball.GetComponent<Rigidbody>().velocity = landed ? new Vector3(0f, 0f, 30f) : new Vector3(0f, 3f, 40f);
            ball.transform.position = new Vector3(20f, landed ? 0.05f : 3f, 45f);
            p.Run("wait 1.4");
            int runs = landed ? 4 : 6, total = doubled ? 2 * runs : runs;
            Assert.True(BowlerHandler.instance._GoGeneratedBall == null);
            Assert.Equal(new[] { landed ? 0 : 1, landed ? 1 : 0 }, new[] { GH._iNumberOfSixes, GH._iNumberOfFours });
            Assert.Equal(total, GH._iTotalScore);
            Assert.Equal(30 + total, PlayerPrefs.GetInt("TotalGameScore"));
            Assert.Equal(new[] { landed ? 2 : 3, landed ? 6 : 5 }, new[] { PlayerPrefs.GetInt("TotalSixCount"), PlayerPrefs.GetInt("TotalFourCount") });
            Assert.Equal(runs.ToString(), Canvas._tBalls[0].text);
            Assert.Equal(total.ToString(), Canvas._TMainScoreTxt.text);
        }

        // The over's last ball ended after the game is over (a catch destroys it): the game stays over.
        [Fact]
        public void LastBallOfOver_AfterGameOverKeepsGameOver()
        {
            Play p = Match();
            p.Run("waitball");
            GH._iTotalNoOfBallsFaced = 6;
            GameManager.mInstance._eGameState = GameManager.eGameState.GameOver;
            UnityEngine.Object.Destroy(BowlerHandler.instance._GoGeneratedBall);
            p.Run("wait 0.1");
            Assert.Equal(GameManager.eGameState.GameOver, GameManager.mInstance._eGameState);
        }

        // ---- CPlayFabUserData, as the match loads it from the device ----

        // A typed get gives the value only when the key holds that JSON type (a number cut toward zero for an int); a
        // missing key gives the default, another type the default and a warning.
        [Theory]
        [InlineData("true", true, 0, 0f, "", "", 4)]
        [InlineData("-2.9", false, -2, -2.9f, "", "", 3)]
        [InlineData("\"7\"", false, 0, 0f, "7", "", 4)]
        [InlineData("{\"a\":[1]}", false, 0, 0f, "", "{\"a\":[1]}", 4)]
        [InlineData("[1]", false, 0, 0f, "", "", 5)]
        [InlineData(null, false, 0, 0f, "", "", 0)]
        public void UserData_TypedGet(string stored, bool b, int i, float f, string s, string json, int warnings)
        {
            Match(null, stored == null ? null : "{\"k\":" + stored + "}");
            CPlayFabUserData d = CPlayFabHelper.Instance._UserData;
            TextWriter err = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                Assert.Equal(b, d.GetBoolForKey("k"));
                Assert.Equal(i, d.GetIntForKey("k"));
                Assert.Equal(f, d.GetFloatForKey("k"));
                Assert.Equal(s, d.GetStringForKey("k"));
                Assert.Equal(json, d.GetJSONStringForKey("k"));
            }
            finally { Console.SetError(err); }
            Assert.Equal(warnings, log.ToString().Split("Accessing Nonsimilar Json Object").Length - 1);
        }

        // A typed set replaces the key in place (its type too) or adds it, and the whole set is saved on the device
        // at once, so the next start reads it back.
        [Fact]
        public void UserData_TypedSet_ReplacesAndIsKept()
        {
            Play p = Match();
            CPlayFabUserData d = CPlayFabHelper.Instance._UserData;
            d.SetIntForKey("Best", 5);
            d.SetBoolForKey("Sound", true);
            d.SetFloatForKey("Speed", 1.5f);
            d.SetStringForKey("Name", "Raj");
            d.SetJSONStringForKey("Stats", "{\"runs\":[4,6]}");
            d.SetIntForKey("Best", 7);
            d.SetStringForKey("Sound", "off");
            Assert.Equal("{\"Best\":7,\"Sound\":\"off\",\"Speed\":1.5,\"Name\":\"Raj\",\"Stats\":{\"runs\":[4,6]}}", PlayerPrefs.GetString("CPlayFabUserData"));

            Play.Match(dir: p.Dir);
            d = CPlayFabHelper.Instance._UserData;
            Assert.Equal(7, d.GetIntForKey("Best"));
            Assert.False(d.GetBoolForKey("Sound"));
            Assert.Equal("off", d.GetStringForKey("Sound"));
            Assert.Equal(1.5f, d.GetFloatForKey("Speed"));
            Assert.Equal("Raj", d.GetStringForKey("Name"));
            Assert.Equal("{\"runs\":[4,6]}", d.GetJSONStringForKey("Stats"));
        }

        // ---- GamePlayCanvas: the double-score offer by balls since it was taken ----

        // 24 or more: offered; 0-5: running (x2 shown while double score is on); between: the whole overs still to go.
        [Theory]
        [InlineData(24, false, "enable", null)]
        [InlineData(5, true, "running", null)]
        [InlineData(6, false, "disable", "OFFER: IN 3 OVERS")]
        [InlineData(18, false, "disable", "OFFER: IN 1 OVER")]
        public void OfferCountdown(int balls, bool doubled, string shown, string text)
        {
            Match();
            GH._MutiplerBallCount = balls;
            GH._bDoubleScore = doubled;
            GuiHandler.instance.UpdateMultiplerValue();
            GamePlayCanvas c = Canvas;
            Assert.Equal(new[] { shown == "enable", shown == "disable", shown == "running", doubled },
                new[] { c._OfferInfoEnable.activeSelf, c._OfferInfoDisable.activeSelf, c._OfferInfoRunning.activeSelf, c._GoScoreMultiplier.activeSelf });
            if (text != null) Assert.Equal(text, c._OverRemainning.text);
        }

        // ---- InputEvents: a swipe on a live ball gives the shot angle, degrees counter-clockwise from the right ----

        // Each quadrant, the axes, and the tap limit (10 px or less: no shot, the ball goes unplayed).
        [Theory]
        [InlineData(200, 100, 26.565)]
        [InlineData(-100, 200, 116.565)]
        [InlineData(-200, -100, 206.565)]
        [InlineData(100, -200, 296.565)]
        [InlineData(0, -200, 270.0)]
        [InlineData(-200, 0, 180.0)]
        [InlineData(0, 11, 90.0)]
        [InlineData(6, 8, double.NaN)]
        public void SwipeAngle(int dx, int dy, double angle)
        {
            Play p = Match();
            p.Run("waitball", "swipe " + dx + " " + dy);
            if (double.IsNaN(angle))
            {
                BallHandler ball = BowlerHandler.instance._GoGeneratedBall.GetComponent<BallHandler>();
                p.Run("wait 0.3");
                Assert.Equal(0f, PlayerHandler.instance.mfSwipeAngle);
                Assert.NotEqual(eBallState.HittedByBat, ball._BallState);
            }
            else
                Assert.InRange(PlayerHandler.instance.mfSwipeAngle, angle - 0.01, angle + 0.01);
        }

        // A swipe released while controls are off gives no shot and leaves the next swipe its own start.
        [Fact]
        public void SwipeWhileControlsOff_DroppedAndTheNextStartsAfresh()
        {
            Play p = Match();
            InputEvents input = PlayerHandler.instance.GetInputEventRef;
            PlayerAnimController controls = PlayerHandler.instance.GetComponent<PlayerAnimController>();
            controls.DisableInputs();
            input.MouseButtonDown(new Vector3(100f, 100f, 0f));
            input.MouseButtomUp(new Vector3(100f, 400f, 0f));
            controls.EnableInputs();
            p.Run("waitball");
            input.MouseButtonDown(new Vector3(600f, 300f, 0f));
            input.MouseButtomUp(new Vector3(800f, 400f, 0f));
            Assert.InRange(PlayerHandler.instance.mfSwipeAngle, 26.55, 26.58);
        }

        // ---- BatsManHitArea: where the delivered ball is in the hit zone (local z 0..5 from the batsman) ----

        // sin of the depth fraction: 1 at the far edge, 0 at the near edge, -1 outside; ball speed towards the batsman
        // above 10 moves the zone back by one frame of that excess (20 at 0.02 s: 0.4).
        [Theory]
        [InlineData(5f, 5f, 1f)]
        [InlineData(2.5f, 5f, 0.7071f)]
        [InlineData(0f, 5f, 0f)]
        [InlineData(-0.1f, 5f, -1f)]
        [InlineData(5.1f, 5f, -1f)]
        [InlineData(-0.2f, 30f, 0.0628f)]
        public void HitPrecision(float z, float speed, float precision)
        {
            Play p = Match();
            p.Run("waitball");
            BatsManHitArea area = PlayerHandler.instance.GetComponent<BatsManHitArea>();
            Rigidbody rb = area._Ball.GetComponent<Rigidbody>();
            rb.isKinematic = true;
            rb.velocity = new Vector3(0f, -1f, -speed);
            area._Ball.position = area.transform.position + new Vector3(0f, 1f, z);
            p.Run("wait 0.02");
            Assert.Equal(precision, area.OnHitBall(), 3);
            Assert.Equal(precision, area.ResultantPrecision, 3);
        }
    }
}
