// Jobs 16 and 17: Facebook friends and posts (fb.json), the PlayFab cloud save (playfab.json).
using System.IO;
using Platform;
using Xunit;

namespace Game.Tests
{
    public class SocialTests
    {
        const string Graph = "{\"user\":{\"id\":\"1001\",\"first_name\":\"Me\"},\"friends\":[{\"id\":\"2001\",\"name\":\"Ann Lee\",\"installed\":true,\"score\":42},"
            + "{\"id\":\"2002\",\"name\":\"Bob Ray\"}]}";

        static string DirWithGraph()
        {
            string dir = Play.NewDir();
            File.WriteAllText(Path.Combine(dir, "fb.json"), Graph);
            return dir;
        }

        [Fact]
        public void Facebook_LoginFillsFriendsScores_ChallengeInviteAll_PausePublishesScore()
        {
            Play p = Play.Menu(dir: DirWithGraph());
            string panel = p.Run("click LoginButton", "wait 0.1", "show");
            Assert.Contains("  Name = Ann\n  ScoreValue = 42\n", panel);
            Assert.DoesNotContain("LoginButton", panel.Replace("InviteAllButton", ""));

            Assert.Contains("Text = Challenged", p.Run("click 2001/SendButton", "show"));
            Assert.Matches("\"requests\": \\[\\s*\\{[^]]*\"to\": \\[\\s*\"2001\"", p.Kept("fb.json"));
            p.Run("click InviteAllButton");
            Assert.Matches("\"invites\": \\[\\s*\\{[^]]*\"to\": \\[\\s*\"2002\"", p.Kept("fb.json"));

            p.Run("click PlayButton", "wait 0.2", "click BackGround", "wait 0.2", "click BackGround");
            p.Hit();
            p.Run("wait 3", "click PauseButton");
            Assert.Matches("\"first_name\": \"Me\",\\s*\"score\": 6", p.Kept("fb.json"));

            // With no friends the panel is shown empty and the login is kept for the next start.
            Play alone = Play.Menu();
            string empty = alone.Run("click LoginButton", "wait 0.1", "show");
            Assert.Contains("InviteAllButton", empty);
            Assert.DoesNotContain("  Name = ", empty);
            Assert.Equal(1, alone.Pref("FBLogin"));
        }

        [Fact]
        public void CloudSave_SyncedAtPauseAndRestoredAfterPrefsAreCleared()
        {
            Play p = Play.Menu(dir: DirWithGraph());
            Assert.True(Play.Shown(p.Run("click SettingButton", "click FbLoginButton", "show"), "RestoreCanvas"));
            Assert.False(Play.Shown(p.Run("wait 1.2", "show"), "RestoreCanvas"));
            Assert.Contains("1001", p.Kept("playfab.json"));

            p.Run("click BackButton", "click PlayButton", "wait 0.2", "click BackGround", "wait 0.2", "click BackGround");
            p.Hit();
            p.Run("wait 3", "click PauseButton");
            Assert.Equal(6, p.Pref("Best"));

            p.Run("quit");
            p.Write("prefs.json", Play.Returning);
            p.Restart().Run("wait 3.1");
            Assert.Equal("0", Play.Text(p.Show(), "TBestScore"));
            p.Run("click SettingButton", "click FbLogoutButton", "click FbLoginButton");   // the device still holds the Facebook login
            // The saved game cannot be read (the server is away): it is not offered for restore.
            p.Run("wait 1.2");
            File.Move(Path.Combine(p.Dir, "playfab.json"), Path.Combine(p.Dir, "away.json"));
            Assert.DoesNotContain(" Restore", p.Run("wait 2", "show"));
            p.Run("click Cross");
            File.Move(Path.Combine(p.Dir, "away.json"), Path.Combine(p.Dir, "playfab.json"));
            p.Run("click FbLogoutButton", "click FbLoginButton");
            string restore = p.Run("wait 3.2", "show");
            Assert.Contains("OldUser = A SAVED GAME WAS FOUND", restore);
            Assert.DoesNotContain("Restore(off)", restore);
            p.Run("click Restore", "wait 1.2", "click BackButton");
            Assert.Equal("6", Play.Text(p.Show(), "TBestScore"));
            Assert.Equal(6, p.Pref("Best"));

            // A saved game whose mission count is past the table restores in full: its best is sent and published.
            string dir = DirWithGraph();
            File.WriteAllText(Path.Combine(dir, "prefs.json"), "{\"Int\":{\"Tutorials\":1,\"Best\":30,\"TotalMissionSetCompleted\":8,\"CurrentFirstMission0\":1}}");
            Play done = Play.Menu(dir: dir);
            done.Run("click SettingButton", "click FbLoginButton", "wait 1.2", "quit");
            done.Write("prefs.json", Play.Returning);
            done.Write("fb.json", Graph);   // a new device, and no score on Facebook yet
            done.Restart().Run("wait 3.1", "click SettingButton", "click FbLoginButton", "wait 3.2", "click Restore");
            Assert.Contains(NativeSide.Requests, r => r.Key == "Send_Score" && r.Value == "30");
            Assert.Matches("\"first_name\": \"Me\",\\s*\"score\": 30", done.Kept("fb.json"));   // published once the publish login is granted
        }
    }
}
