using System;
using System.Linq;
using GameServer;

namespace Tests
{
    public sealed partial class Game
    {
        /// <summary>
        /// A new player (account and hero made through the server), logged in on the main screen; change, when
        /// given, edits its server state first.
        /// </summary>
        public static Game StartPlayer(out PlayerState player, Action<PlayerState> change = null)
        {
            string user;
            (user, player) = TestServer.NewPlayer(change);
            var game = new Game();
            game.EnterMain(user, "secret1");
            return game;
        }

        /// <summary>
        /// Runs frames until a `show` line holding the part matches, and returns that line.
        /// </summary>
        public string WaitFor(string part, Func<string, bool> match)
        {
            for (var i = 0; i < 100; i++)
            {
                var line = Show().LastOrDefault(l => l.Contains(part) && match(l));
                if (line != null)
                {
                    return line;
                }
                Run("wait 0.1");
            }
            throw new TimeoutException($"no matching line with {part}:\n{string.Join("\n", Show())}");
        }
    }
}
