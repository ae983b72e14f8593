// Jobs 3-9, 13, 14, 18: the innings from Play to game over, and what runs beside it.
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Plays whole innings through the Play driver. Each test starts a game, where needed with
    /// prefs seeded as JSON through Play.NewDir, and sends it clicks, waits and swipes as command
    /// strings. It then checks the printed screens with Play.Text and Play.Shown, the saved prefs
    /// with Pref, and the requests and achievements collected by NativeSide. The screens are
    /// checked in the order the game shows them: missions, bowler details and gameplay, then at the
    /// end the revive prompt, the mission summary and the stats. Where no screen text shows an
    /// effect, objects found with Play.Find are read directly.
    /// </summary>
    public class MatchTests
    {
        /// <summary>
        /// Tutorial done and a best score of 20. The revive test uses this so that a run scoring at
        /// least 20 must show its own score as the best either way.
        /// </summary>
        const string Best20 = "{\"Int\":{\"Tutorials\":1,\"Best\":20}}";

        [Fact]
        public void InningsStart_MissionsThenBowlerDetailsThenGameplayAndABall()
        {
            // Each Run returns text that the checks below search by object name; the same Play
            // instance carries the game from one step to the next.
            Play p = Play.Menu();
            string missions = p.Run("click PlayButton", "wait 0.2", "show");
            Assert.Equal("MISSION SET 1", Play.Text(missions, "MissionSet"));
            Assert.StartsWith("SCORE 10 RUNS IN A MATCH", Play.Text(missions, "Mission1"));
            Assert.True(Play.Shown(missions, "MissionBarPage(Clone)"));

            string bowler = p.Run("click BackGround", "wait 0.2", "show");
            Assert.Equal("RAJ", Play.Text(bowler, "mTBowlerName"));
            Assert.Equal("RIGHT", Play.Text(bowler, "mTHandType"));
            Assert.Equal("FAST", Play.Text(bowler, "mTBowlingType"));

            string play = p.Run("click BackGround", "wait 0.1", "show");
            Assert.True(Play.Shown(play, "GamePlayCanvas"));
            Assert.False(Play.Shown(play, "BowlerDetailsCanvas"));
            Assert.Equal("0. 0", Play.Text(play, "TOverCount"));
            // An empty result from waitball is what this test and the others expect whenever
            // bowling should go on.
            Assert.Equal("", p.Run("waitball"));
        }

        [Fact]
        public void Batting_TimedSwipeHitsASixShownInScoreBallRowAndOversAndKept()
        {
            Play p = Play.Match();
            p.Hit();
            string shown = p.Run("wait 3", "show");
            Assert.Equal("6", Play.Text(shown, "TMainScoreTxt"));
            Assert.Equal("6", Play.Text(shown, "Ball1"));
            Assert.Equal("0.1", Play.Text(shown, "TOverCount"));
            // The default swipe scores a six, and the kept totals count it at once, before the
            // next ball.
            Assert.Equal(6, p.Pref("TotalRunScoredAll"));
            Assert.Equal(1, p.Pref("TotalSixHittedAll"));

            p.Hit();
            shown = p.Run("wait 4.5", "show");
            // The second default hit scores 2, so the score is 6 + 2 = 8, and the kept run total
            // follows it to 8.
            Assert.Equal("8", Play.Text(shown, "TMainScoreTxt"));
            Assert.Equal("2", Play.Text(shown, "Ball2"));
            Assert.Equal(8, p.Pref("TotalRunScoredAll"));

            // An early swipe hits with less force: a ground shot that scores its distance.
            Play early = Play.Match();
            early.Hit("0 200", 0.02);
            Assert.Equal("1", Play.Text(early.Run("wait 4.5", "show"), "Ball1"));
        }

        [Fact]
        public void OverEnd_AfterSixBallsTheNextBowlerThenBowlingGoesOn()
        {
            Play p = Play.Match();
            // Six balls make one over, so the over count reads 1.0 and the next bowler's details
            // come up.
            for (int i = 0; i < 6; i++) p.Hit();
            string next = p.WaitFor("BowlerDetailsCanvas");
            Assert.Equal("ALI", Play.Text(next, "mTBowlerName"));
            Assert.Equal("OFFSPINNER", Play.Text(next, "mTBowlingType"));
            Assert.Equal("1.0", Play.Text(next, "TOverCount"));
            Assert.Equal("", p.Run("click BackGround", "waitball"));
        }

        [Fact]
        public void GameOver_CatchEndsInMissionScreenThenStatsThenReplay()
        {
            Play p = Play.Match();
            // This swipe gets the batsman caught off the first ball, so the stats show 0 runs off
            // .1 balls and a strike rate of 0 * 100 / 1 = 0.00.
            p.Hit("200 57", 0.04);
            Assert.Contains("MISSION SET 1", p.WaitFor("GameOverMissionCanvas", 8));
            string stats = p.Run("click BackGround", "wait 0.1", "show");
            Assert.True(Play.Shown(stats, "GameOverCanvas"));
            Assert.Equal("0", Play.Text(stats, "TPresentscore"));
            Assert.Equal(".1", Play.Text(stats, "TBallCount"));
            Assert.Equal("0.00", Play.Text(stats, "TStkRate"));
            Assert.True(Play.Shown(p.Run("click ReplayButton", "wait 0.1", "show"), "BowlerDetailsCanvas"));
        }

        // Six hits, the next bowler, then no swipe until out: the revive prompt.
        static string HitsThenOut(Play p)
        {
            for (int i = 0; i < 6; i++) p.Hit();
            p.WaitFor("BowlerDetailsCanvas");
            p.Run("click BackGround");
            // Waits up to 30 seconds for the next ball to get the batsman out with no swipe.
            return p.WaitFor("ReviveCanvas", 30);
        }

        [Fact]
        public void GameOver_ReviveCountsDownToStatsWithStrikeRate_ReplayThenReviveThroughRewardedVideo()
        {
            Play p = Play.Match(dir: Play.NewDir(Best20));
            string revive = HitsThenOut(p);
            Assert.Equal("9", Play.Text(revive, "TCountDown"));
            Assert.Equal("KEEP GOING ?", Play.Text(revive, "MainText"));
            // After five more seconds the countdown still shows, and within six more it gives way
            // to the mission summary.
            Assert.Equal("5", Play.Text(p.Run("wait 5", "show"), "TCountDown"));
            Assert.True(Play.Shown(p.WaitFor("GameOverMissionCanvas", 6), "GameOverMissionCanvas"));

            string stats = p.Run("click BackGround", "wait 0.1", "show");
            string score = Play.Text(stats, "TPresentscore");
            Assert.True(int.Parse(score) >= 20);
            Assert.Equal(score, Play.Text(stats, "TBestCount"));
            Assert.Equal(score, Play.Text(stats, "TBestCountFB"));
            // Overs and balls are joined into a ball count: 1 over and .3 give 9 balls, and 38
            // runs off those give 38 * 100 / 9 = 422.22.
            int balls = int.Parse(Play.Text(stats, "TOversCount")) * 6 + int.Parse(Play.Text(stats, "TBallCount").TrimStart('.'));
            Assert.Equal((int.Parse(score) * 100f / balls).ToString("f2"), Play.Text(stats, "TStkRate"));

            p.Run("click ReplayButton", "wait 0.2", "click BackGround");
            Assert.True(Play.Shown(HitsThenOut(p), "ReviveCanvas"));
            string on = p.Run("click ContinueButton", "wait 0.1", "show");
            // The revive request is told apart from the double-score request below by its value: 2
            // here, 1 there.
            Assert.Contains(NativeSide.Requests, r => r.Key == "Show_Video_Ads" && r.Value == "2");
            Assert.False(Play.Shown(on, "ReviveCanvas"));
            Assert.Equal("", p.Run("waitball"));
        }

        [Fact]
        public void Missions_GoalsTickedInPlayAndTheNextSetAtGameOver()
        {
            Play p = Play.Match(dir: Play.NewDir("{\"Int\":{\"Tutorials\":1,\"CurrentFirstMission1\":1}}"));
            p.Hit();
            p.Hit();
            p.Hit();
            // By the third hit the 10-run mission is met, so its pop-up shows that mission's text.
            Assert.Equal("SCORE 10 RUNS IN A MATCH", Play.Text(p.Run("wait 3", "show"), "MissionText"));
            Transform popUp = Play.Find<MissionMovement>().transform;
            float shownAt = popUp.localPosition.y;
            p.Run("wait 2");
            Assert.True(popUp.localPosition.y > shownAt, "the pop-up slides back up");
            for (int i = 0; i < 3; i++) p.Hit();
            p.WaitFor("BowlerDetailsCanvas");
            p.Run("click BackGround");

            // The run ends with no swipe after the over, and the ticked missions move the summary
            // on to set 2.
            string end = p.WaitFor("GameOverMissionCanvas", 40);
            Assert.Equal("MISSION SET 2", Play.Text(end, "MissionSet"));
            Assert.Equal("DONE", Play.Text(end, "Done1"));
            Assert.Equal("DONE", Play.Text(end, "Done3"));
            Assert.Equal(1, p.Pref("TotalMissionSetCompleted"));
            // Only the first nine characters, HIT A SIX, are checked, so the rest of the mission
            // text may vary.
            Assert.Equal("HIT A SIX", Play.Text(p.Run("click BackGround", "click HomeButton", "wait 0.5", "click MissionButton", "show"), "Mission1").Substring(0, 9));
        }

        [Fact]
        public void Achievements_TheFifthGameIsSentToGameServices()
        {
            // The seeded count of 4 makes this match the fifth. Distinct lets the same achievement
            // be sent more than once, but no other may appear.
            Play.Match(dir: Play.NewDir("{\"Int\":{\"Tutorials\":1,\"TotalMatchCount\":4}}")).Run("wait 0.1");
            Assert.Equal(new[] { "8" }, NativeSide.Achievements.Distinct());
        }

        [Fact]
        public void Pause_ShowsMissionsTogglesSoundResumesAndGoesBackToMenu()
        {
            Play p = Play.Match();
            p.Run("wait 0.1");
            string pause = p.Run("click PauseButton", "wait 0.1", "show");
            Assert.True(Play.Shown(pause, "PauseScreenCanvas"));
            Assert.Equal("MISSION SET 1", Play.Text(pause, "MissionSet"));
            Assert.StartsWith("SCORE 10 RUNS IN A MATCH", Play.Text(pause, "Mission1"));
            // Pausing stops game time by setting the time scale to 0.
            Assert.Equal(0f, Time.timeScale);
            p.Run("click SoundOnButton");
            Assert.Equal(0f, AudioListener.volume);
            p.Run("click SoundOffButton");
            Assert.Equal(1f, AudioListener.volume);

            string resumed = p.Run("click ResumeButton", "wait 0.1", "show");
            Assert.False(Play.Shown(resumed, "PauseScreenCanvas"));
            Assert.Contains("PauseButton", resumed);
            Assert.Equal("", p.Run("waitball"));

            Assert.True(Play.Shown(p.Run("wait 2", "click PauseButton", "wait 0.1", "click MenuButton", "wait 0.5", "show"), "MainMenuCanvas"));
        }

        [Fact]
        public void DoubleScore_WatchedVideoDoublesTheNextHitThenTheOfferCountsDown()
        {
            Play p = Play.Match();
            p.Run("wait 0.1");
            Assert.True(Play.Shown(p.Run("click DoubleScoreOffer", "wait 0.1", "show"), "MultiplierCanvasGamePlay"));
            string after = p.Run("click VideoAdButton", "wait 0.1", "show");
            Assert.Contains(NativeSide.Requests, r => r.Key == "Show_Video_Ads" && r.Value == "1");
            Assert.Equal("x2", Play.Text(after, "ScoreMultiplier"));
            Assert.Equal("DOUBLE SCORE ON", Play.Text(after, "OfferRunning"));
            p.Run("click BackGround");
            p.Hit();
            string scored = p.Run("wait 4.5", "show");
            // Ball1 shows the runs off the bat, and the main score is twice that: a 6 off the bat
            // would show as 12.
            int ball = int.Parse(Play.Text(scored, "Ball1"));
            Assert.True(ball > 0);
            Assert.Equal((2 * ball).ToString(), Play.Text(scored, "TMainScoreTxt"));
            Assert.Equal("DOUBLE SCORE ON", Play.Text(scored, "OfferRunning"));
            // Five more hits end the over, after which the offer stops running and counts down the
            // overs until it returns.
            for (int i = 0; i < 5; i++) p.Hit();
            string countdown = p.Run("wait 0.1", "show");
            Assert.Null(Play.Text(countdown, "OfferRunning"));
            Assert.Equal("OFFER: IN 3 OVERS", Play.Text(countdown, "OverRemainning"));
        }

        [Fact]
        public void Tutorials_BowlsAtOnceSkipLoadsGame_OverEndsInFinishScreenThatContinues()
        {
            // An empty prefs folder means the tutorial has not been done, so Play leads into the
            // tutorial instead of a match.
            var p = new Play(Play.NewDir(null));
            string tutorial = p.Run("wait 3.1", "click PlayButton", "wait 0.1", "show");
            Assert.True(Play.Shown(tutorial, "TutorialsCanvas"));
            Assert.Equal("", p.Run("waitball"));
            p.Run("click SkipButton");
            Assert.Equal(GameSceneManager.eCurrentScene.Game, GameSceneManager.Instance._eCurrentScene);
            Assert.True(Play.Shown(p.Run("wait 0.1", "show"), "BowlerDetailsCanvas"));
            Assert.Equal(1, p.Pref("Tutorials"));

            // A second fresh game plays the tutorial's whole over of six hits to reach its finish
            // screen.
            var again = new Play(Play.NewDir(null));
            again.Run("wait 3.1", "click PlayButton");
            for (int i = 0; i < 6; i++) again.Hit();
            Assert.Contains("WELL PLAYED!", again.WaitFor("TutorialsFinishCanvas"));
            again.Run("click CONTINUEButton", "wait 0.1");
            Assert.Equal(GameSceneManager.eCurrentScene.Game, GameSceneManager.Instance._eCurrentScene);
        }

        [Fact]
        public void SceneEffects_SixPopsUpItsScoreCloudsAndSkyMoveAndTheClockRuns()
        {
            Play p = Play.Match();
            Material clouds = Play.Find<CloudAnimationHomeRunDerby>()._CloudMaterials;
            Material sky = Play.Find<TilingAnimation>().GetComponent<Renderer>().material;
            Vector2 skyAt = sky.mainTextureOffset;
            p.Hit();
            Material rim = BowlerHandler.instance._GoGeneratedBall.GetComponent<Renderer>().material;
            float rimAt = rim.GetFloat("_RimWidth");
            p.Run("wait 0.2");
            // The ball's rim width changes within 0.2 seconds of the hit.
            Assert.NotEqual(rimAt, rim.GetFloat("_RimWidth"));
            p.Run("wait 2.4");
            GameObject popUp = GameObject.Find("ScoreStatsPopUp");
            Assert.NotNull(popUp);
            // About 2.6 seconds after the hit, the six shows as a pop-up in the scene.
            Assert.Equal("6", popUp.GetComponentInChildren<TextMesh>().text);
            Texture first = clouds.mainTexture;
            p.Run("wait 1.1");
            Assert.NotNull(clouds.mainTexture);
            // Within another 1.1 seconds, the cloud material is given a different texture.
            Assert.NotSame(first, clouds.mainTexture);
            Assert.True(TimeHandler.Instance._TotalGameTime > 5f);
            Assert.NotEqual(skyAt, sky.mainTextureOffset);
            Transform crowd = Play.Find<LookAtCameraBehaviour>().transform;
            Vector3 toCamera = Camera.main.transform.position - crowd.position;
            // The height difference is dropped so that only the crowd's heading is compared,
            // within one degree.
            toCamera.y = 0f;
            Assert.True(Vector3.Angle(crowd.forward, toCamera) < 1f, "the crowd faces the camera");
        }
    }
}
