/*
 * End-to-end tests of the account screens: each drives a Game client by waiting for, clicking and
 * typing into objects by path, and checks the lines it shows, its stored prefs and the TestServer
 * state. Accounts are set up through TestServer helpers, and any direct read or change of
 * TestServer.Instance.State is done under a lock on that object. Two tests reuse a first game's
 * Folder so that a second game starts with what the first one stored. Every test quits its game
 * before asserting that game.Errors is empty.
 */
using System.Linq;
using Xunit;

namespace Tests.Jobs
{
    public class AccountJobsTests
    {
        [Fact]
        public void Register_ShowsTheZoneGroup()
        {
            using var game = new Game();
            var name = TestServer.NewName();
            game.WaitFor("UILogin(Clone)/ButtonReg");
            game.Click("UILogin(Clone)/ButtonReg");
            game.Type("InputFieldNameR", name);
            game.Type("InputFieldPswR", "secret1");
            game.Type("InputFieldPswRR", "secret1");
            // The popup's own ButtonReg submits the form; the full path keeps it apart from the
            // login screen's ButtonReg that opened the popup.
            game.Click("UIPop_AccountReg(Clone)/ButtonReg");
            game.WaitFor("TextZone", "[1区]");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Register_BadEntries_ShowTheirTipAndKeepTheWindow()
        {
            // taken is registered up front so that the last attempt below meets the duplicate-name
            // rejection; fresh is only ever sent with a bad password or a mismatch.
            var taken = TestServer.NewName();
            TestServer.NewAccount(taken, "secret1");
            var fresh = TestServer.NewName();
            using var game = new Game();
            game.WaitFor("UILogin(Clone)/ButtonReg");
            game.Click("UILogin(Clone)/ButtonReg");

            // Each attempt breaks one rule: a 5-character name, a 5-character password, two
            // different passwords, then the taken name; the tip for each is awaited before the
            // next attempt.
            Register(game, "short", "secret1", "secret1");
            game.WaitFor("ContentText", "账号至少6位");
            Register(game, fresh, "12345", "12345");
            game.WaitFor("ContentText", "密码至少6位");
            Register(game, fresh, "secret1", "secret2");
            game.WaitFor("ContentText", "密码不一致");
            Register(game, taken, "secret1", "secret1");
            game.WaitFor("ContentText", "账号已存在");

            // None of the attempts made with fresh may have created an account.
            lock (TestServer.Instance.State)
            {
                Assert.False(TestServer.Instance.State.Accounts.ContainsKey(fresh));
            }
            // The registration window stays open and the login screen's zone text is empty, so no
            // attempt got through.
            Assert.True(game.Shows("UIPop_AccountReg(Clone)/ButtonReg"));
            Assert.Contains("UILogin(Clone)/TextZone Text=\"\"", game.Show());
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void LogIn_WrongPasswordKeepsTheWindow_RightOneStoresTheTokenAndShowsTheZone()
        {
            var name = TestServer.NewName();
            TestServer.NewAccount(name, "secret1");
            using var game = new Game();
            game.LogIn(name, "secret2");
            game.WaitFor("ContentText", "账号或密码错误");
            Assert.True(game.Shows("UIPop_AccountLogin(Clone)/ButtonLogin"));
            // A failed login must leave no token in the prefs.
            Assert.DoesNotContain("Token", game.Prefs());

            // Only the password is retyped, in the login window that stayed open.
            game.Type("LoginPsw", "secret1");
            game.Click("UIPop_AccountLogin(Clone)/ButtonLogin");
            game.WaitFor("UILogin(Clone)/TextZone", "[1区] 本地服");
            game.WaitGone("UIPop_AccountLogin(Clone)");
            // On success the client stores the token the server holds for this account.
            Assert.Contains(TestServer.TokenOf(name), game.Prefs());
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void AutoLogin_StoredTokenGoesStraightToTheZone()
        {
            var name = TestServer.NewName();
            TestServer.NewAccount(name, "secret1");
            // LoggedIn returns a game that has already quit; it is kept for its Folder.
            using var first = LoggedIn(name);

            // The second game runs in the first one's folder, so it starts with the token the
            // first one stored.
            using var second = new Game(first.Folder);
            second.WaitFor("UILogin(Clone)/TextZone", "[1区] 本地服");
            Assert.True(second.Shows("UILogin(Clone)/ButtonJoin"));
            second.Quit();
            Assert.Empty(second.Errors);
        }

        [Fact]
        public void AutoLogin_UnknownToken_StaysOnLoginAndDeletesTheToken()
        {
            var name = TestServer.NewName();
            TestServer.NewAccount(name, "secret1");
            using var first = LoggedIn(name);
            var stored = TestServer.TokenOf(name);
            lock (TestServer.Instance.State)
            {
                // The server now holds another token for the account, so the one in the first
                // game's prefs is unknown to it.
                TestServer.Instance.State.Accounts[name].Token = "expired";
            }

            using var second = new Game(first.Folder);
            second.WaitFor("ContentText", "登录状态失败");
            // The client stays on the login screen with an empty zone text and no join button, and
            // the rejected token is removed from its prefs.
            Assert.Contains("UILogin(Clone)/TextZone Text=\"\"", second.Show());
            Assert.False(second.Shows("UILogin(Clone)/ButtonJoin"));
            Assert.DoesNotContain(stored, second.Prefs());
            second.Quit();
            Assert.Empty(second.Errors);
        }

        [Fact]
        public void EnterZone_WithAPlayer_ShowsTheMainScreen()
        {
            var name = TestServer.NewName();
            var nick = TestServer.NewName("n");
            var p = TestServer.NewAccount(name, "secret1", nick);
            using var game = new Game();
            game.EnterMain(name, "secret1");
            game.WaitFor("GroupStatus/Level/Name", $"Text=\"{nick}\"");
            lock (TestServer.Instance.State)
            {
                Assert.Contains($"UIMain(Clone)/TextFightPower Text=\"战力 {p.Player.FightPower}\"", game.Show());
            }
            // The account already has a player, so the create-player popup must not open.
            Assert.False(game.Shows("UIPop_CreateNew(Clone)"));
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void CreatePlayer_RollsANickname_ChecksItsLength_ThenJoinEntersTheMainScreen()
        {
            var name = TestServer.NewName();
            TestServer.NewAccount(name, "secret1");
            using var game = new Game();
            game.LogIn(name, "secret1");
            game.WaitFor("ButtonJoin");
            game.Click("ButtonJoin");
            // The popup opens with a rolled name: two word parts joined by a middle dot, the first
            // one taken from ConfigNickname.N1.
            var rolled = Nickname(game.WaitFor("UIPop_CreateNew(Clone)/LoginName"));
            Assert.Matches(@"^\w+·\w+$", rolled);
            Assert.Contains(Hotfix.ConfigNickname.N1, n1 => rolled.StartsWith(n1));
            var again = rolled;
            // Clicks the roll button up to five times, stopping as soon as the shown name differs
            // from the first roll.
            for (var i = 0; i < 5 && again == rolled; i++)
            {
                game.Click("ButtonRoll");
                again = Nickname(game.WaitFor("UIPop_CreateNew(Clone)/LoginName"));
            }
            Assert.NotEqual(rolled, again);

            // A 1-character and a 9-character nickname are submitted one after the other; after
            // 0.3 seconds of frames two tip lines must be shown at once, one per rejected submit.
            foreach (var bad in new[] { "x", "ninechars" })
            {
                game.Type("UIPop_CreateNew(Clone)/LoginName", bad);
                game.Click("UIPop_CreateNew(Clone)/ButtonLogin");
            }
            game.Run("wait 0.3");
            Assert.Equal(2, game.Show().Count(l => l.Contains("ContentText Text=\"昵称2-8位\"")));

            var nick = TestServer.NewName("n");
            game.Type("UIPop_CreateNew(Clone)/LoginName", nick);
            game.Click("UIPop_CreateNew(Clone)/ButtonLogin");
            // A valid nickname closes the popup; Join is then clicked again to enter the main
            // screen.
            game.WaitGone("UIPop_CreateNew(Clone)");
            game.Click("ButtonJoin");
            game.WaitFor("GroupStatus/Level/Name", $"Text=\"{nick}\"");
            game.WaitFor("UIMain(Clone)/TextFightPower");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        /// <summary>
        /// Fills the three fields of the registration popup and submits it without waiting; the
        /// caller waits for the expected tip.
        /// </summary>
        private static void Register(Game game, string name, string password, string again)
        {
            game.Type("InputFieldNameR", name);
            game.Type("InputFieldPswR", password);
            game.Type("InputFieldPswRR", again);
            game.Click("UIPop_AccountReg(Clone)/ButtonReg");
        }

        /// <summary>
        /// A player that logged in with the window and quit: its folder holds the stored token.
        /// </summary>
        private static Game LoggedIn(string name)
        {
            var game = new Game();
            game.LogIn(name, "secret1");
            // Waiting for the zone text before quitting ensures the login has finished before the
            // game is returned.
            game.WaitFor("UILogin(Clone)/TextZone", "[1区]");
            game.Quit();
            Assert.Empty(game.Errors);
            return game;
        }

        /// <summary>
        /// Takes what follows InputField=" on a show line and strips the closing quote, e.g.
        /// ".../LoginName InputField="ab·cd"" gives ab·cd; a line without an InputField throws on
        /// the index.
        /// </summary>
        private static string Nickname(string line)
        {
            return line.Split("InputField=\"")[1].TrimEnd('"');
        }
    }
}
