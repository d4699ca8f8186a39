using System.IO;
using System.Linq;

namespace Tests
{
    public sealed partial class Game
    {
        /// <summary>
        /// The player's saved PlayerPrefs (where the login token is kept), empty when none are saved.
        /// </summary>
        public string Prefs()
        {
            var path = Path.Combine(Folder, ".unity", "PlayerPrefs.json");
            return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
        }

        /// <summary>
        /// Opens the login window from the login screen and sends the name and password.
        /// </summary>
        public void LogIn(string userName, string password)
        {
            WaitFor("UILogin(Clone)/ButtonLogin");
            Click("UILogin(Clone)/ButtonLogin");
            Type("LoginName", userName);
            Type("LoginPsw", password);
            Click("UIPop_AccountLogin(Clone)/ButtonLogin");
        }

        /// <summary>
        /// Whether a shown object's path starts with the text.
        /// </summary>
        public bool Shows(string pathStart)
        {
            return Show().Any(l => l.StartsWith(pathStart));
        }
    }

    public static partial class TestServer
    {
        public static string TokenOf(string userName)
        {
            lock (Instance.State)
            {
                return Instance.State.Accounts[userName].Token;
            }
        }
    }
}
