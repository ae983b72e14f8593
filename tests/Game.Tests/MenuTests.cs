// Jobs 1, 2, 10, 11, 12, 15: start-up, the main menu and the screens reached from it.
using System.Linq;
using Platform;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test starts a game on a new temp data folder through Play, drives it with text commands
    /// and checks the printed show output, the files kept in that folder and what NativeSide
    /// recorded.
    /// </summary>
    public class MenuTests
    {
        [Fact]
        public void StartUp_SignsInSchedulesReminderAndOpensTutorialsOnFirstRunThenGame()
        {
            // NewDir(null) writes no prefs.json, so the game sees a first run; the 3.1 s wait is
            // the same one Play.Menu uses to get past loading.
            var first = new Play(Play.NewDir(null));
            first.Run("wait 3.1");
            Assert.Contains(NativeSide.Requests, r => r.Key == "InitExternalSDK");
            Assert.True(NativeSide.SignedIn);
            Assert.Contains(NativeSide.Notifications, n => n.StartsWith("1000 in 86400 s"));
            Assert.Equal(GameSceneManager.eCurrentScene.Tutorials, GameSceneManager.Instance._eCurrentScene);

            // A second start on a new folder with the Returning prefs (Tutorials 1) must open the
            // Game scene; the assertion reads the singleton after that start.
            Play.Menu();
            Assert.Equal(GameSceneManager.eCurrentScene.Game, GameSceneManager.Instance._eCurrentScene);
        }

        [Fact]
        public void MainMenu_ShowsBestKeepsDefaultsOpensEachScreenAndEscapeQuits()
        {
            // Text finds the line "  TBestScore = 37" in the show output, so the kept Best value
            // is what the menu prints.
            Play p = Play.Menu(dir: Play.NewDir("{\"Int\":{\"Tutorials\":1,\"Best\":37}}"));
            Assert.Equal("37", Play.Text(p.Show(), "TBestScore"));
            // Defaults are written to prefs.json at start: the device name becomes the player
            // name, and the Facebook status starts at 0.
            Assert.Contains("\"PlayerName\": \"" + SystemInfo.deviceName + "\"", p.Kept("prefs.json"));
            Assert.Contains("\"FbStatus\": 0", p.Kept("prefs.json"));
            // Each pair is a button and the canvas it opens; BackButton has to bring back
            // MainMenuCanvas, so every screen is opened from the menu.
            foreach (var screen in new[] { ("MissionButton", "MainMenuMissionCanvas"), ("StatsButton", "PlayerStatusCanvas"), ("SettingButton", "SettingScreenCanvas") })
            {
                Assert.True(Play.Shown(p.Run("click " + screen.Item1, "show"), screen.Item2), screen.Item2);
                Assert.True(Play.Shown(p.Run("click BackButton", "show"), "MainMenuCanvas"));
            }
            // Leaderboard and achievements open no canvas; they show only as requests to the
            // native side.
            p.Run("click LeaderBoardButton", "click AchievementButton");
            Assert.Contains(NativeSide.Requests, r => r.Key == "Show_Score");
            Assert.Contains(NativeSide.Requests, r => r.Key == "Show_Achievement");

            p.Run("key Escape");
            Assert.True(p.Game.Quit);
        }

        [Fact]
        public void Settings_SoundToggleSetsVolume_SignOut_CustomHidesLogins_MicOptOut()
        {
            Play p = Play.Menu();
            string settings = p.Run("click SettingButton", "show");
            Assert.Contains("SoundButtonOn", settings);
            Assert.Equal(0, p.Pref("FbStatus"));   // logged out: the login button's status is kept
            // Clicking SoundButtonOn mutes the game (volume 0) and keeps SoundStatus 1; clicking
            // SoundButtonOff then restores volume 1.
            p.Run("click SoundButtonOn");
            Assert.Equal(0f, AudioListener.volume);
            Assert.Equal(1, p.Pref("SoundStatus"));
            p.Run("click SoundButtonOff");
            Assert.Equal(1f, AudioListener.volume);

            Assert.Contains("GpLogoutButton", settings);
            Assert.Contains("GpLoginButton", p.Run("click GpLogoutButton", "show"));
            Assert.False(NativeSide.SignedIn);
            // The 1.2 s wait lets the Facebook login finish before the screen is shown.
            string fbIn = p.Run("click FbLoginButton", "wait 1.2", "show");
            // The leading space makes the match start at a name in the show output, not partway
            // through another name.
            Assert.Contains(" FbLogoutButton", fbIn);
            Assert.DoesNotContain("FbLoginButton", fbIn);
            string fbOut = p.Run("click FbLogoutButton", "show");
            Assert.Contains(" FbLoginButton", fbOut);
            Assert.DoesNotContain("FbLogoutButton", fbOut);
            p.Run("click PrivacyPolicyViewButton");
            Assert.Contains("OpenURL: http", p.Log.ToString());
            Assert.True(Play.Shown(p.Run("click BackButton", "show"), "MainMenuCanvas"));

            // The Custom build shows neither the Facebook login nor the sign-out button on
            // settings.
            string custom = Play.Menu("Custom").Run("click SettingButton", "show");
            Assert.DoesNotContain("FbLoginButton", custom);
            Assert.DoesNotContain("GpLogoutButton", custom);

            Play mic = Play.Menu("FreeWithAlphonso");
            // This build opens its own settings canvas only after a short wait; turning the
            // opt-out on switches the microphone off.
            Assert.True(Play.Shown(mic.Run("click SettingButton", "wait 0.1", "show"), "SettingScreenCanvasWithAlphonso"));
            Assert.Contains("OptOutOn", mic.Run("click OptOutOff", "show"));
            Assert.False(NativeSide.MicOn);
        }

        [Fact]
        public void PlayerStats_ShowsCareerTotalsAndTakesANewName()
        {
            // Worked numbers: strike rate 150 runs / 60 balls × 100 = 250.00, and average 150 / 4
            // matches = 37.50.
            Play p = Play.Menu(dir: Play.NewDir("{\"Int\":{\"Tutorials\":1,\"Best\":64,\"TotalMatchCount\":4,\"TotalRunScoredAll\":150,"
                + "\"TotalBallFacedAll\":60,\"HalfCentury\":1,\"Century\":0,\"TotalSixHittedAll\":9,\"TotalFourHittedAll\":7}}"));
            string stats = p.Run("click StatsButton", "show");
            Assert.Equal("4", Play.Text(stats, "TTotalMatchText"));
            Assert.Equal("150", Play.Text(stats, "TTotalScoreText"));
            Assert.Equal("64", Play.Text(stats, "TBestScoreText"));
            Assert.Equal("250.00", Play.Text(stats, "TStrikeRate"));
            Assert.Equal("37.50", Play.Text(stats, "TAverageText"));
            Assert.Equal("1", Play.Text(stats, "T50Text"));
            Assert.Equal("9", Play.Text(stats, "TTotalSix"));

            Assert.Equal("Sam", Play.Text(p.Run("type NameInput Sam", "show"), "TPlayerName"));
        }

        [Fact]
        public void Profile_NameEnablesContinue_FacebookLoginGoesToMenu()
        {
            Play p = Play.Menu();
            // The profile canvas is opened directly through GuiHandler, not from a menu button,
            // and needs 0.1 s before it is shown.
            GuiHandler.instance._ScrMainScreenManager.LoadGUIItemManager("ProfileDetailCanvas");
            string profile = p.Run("wait 0.1", "show");
            // Continue appears only once a name has been typed, and the name is written to
            // prefs.json at once.
            Assert.DoesNotContain("ContinueButton", profile);
            Assert.Contains("ContinueButton", p.Run("type NameInput Sam", "show"));
            Assert.Contains("\"PlayerName\": \"Sam\"", p.Kept("prefs.json"));
            Assert.True(Play.Shown(p.Run("click ContinueButton", "show"), "MainMenuCanvas"));

            GuiHandler.instance._ScrMainScreenManager.LoadGUIItemManager("ProfileDetailCanvas");
            // Facebook login from the profile goes through RestoreCanvas. After 1.2 s the main
            // menu is back, the profile is closed, a session is kept in fb.json and Login is 1.
            Assert.True(Play.Shown(p.Run("wait 0.1", "click ProfileDetailCanvas/LoginButton", "show"), "RestoreCanvas"));
            string menu = p.Run("wait 1.2", "show");
            Assert.True(Play.Shown(menu, "MainMenuCanvas"));
            Assert.False(Play.Shown(menu, "ProfileDetailCanvas"));
            Assert.Contains("\"session\"", p.Kept("fb.json"));
            Assert.Equal(1, p.Pref("Login"));
        }

        [Fact]
        public void Credits_OpenFromSettings_MoreGamesLink_Close_HiddenLinkInCustom()
        {
            Play p = Play.Menu();
            string credits = p.Run("click SettingButton", "click CreditsViewButton", "show");
            Assert.True(Play.Shown(credits, "CreditCanvas"));
            p.Run("click MoreGamesButton");
            Assert.Contains("OpenURL: https://moregames", p.Log.ToString());
            // The path form picks the credits' own BackButton, because the settings screen has one
            // as well.
            Assert.False(Play.Shown(p.Run("click CreditCanvas/BackButton", "wait 0.1", "show"), "CreditCanvas"));

            // The Custom build still opens the credits but leaves out the more-games link.
            string custom = Play.Menu("Custom").Run("click SettingButton", "click CreditsViewButton", "show");
            Assert.True(Play.Shown(custom, "CreditCanvas"));
            Assert.DoesNotContain("MoreGamesButton", custom);
        }
    }
}
