using System;
using System.Linq;
using GameServer;

namespace Tests
{
    public static partial class TestServer
    {
        /// <summary>
        /// A new account (password "secret1") with its player; the change is made to the player's state under the state lock.
        /// </summary>
        public static (string user, PlayerState player) NewPlayer(Action<PlayerState> change = null)
        {
            var user = NewName("hero");
            var player = NewAccount(user, "secret1", NewName("h"));
            lock (Instance.State)
            {
                change?.Invoke(player);
            }
            return (user, player);
        }

        /// <summary>
        /// Reads the player's state under the state lock.
        /// </summary>
        public static T Read<T>(Func<T> read)
        {
            lock (Instance.State)
            {
                return read();
            }
        }
    }

    public sealed partial class Game
    {
        /// <summary>
        /// A new player's game on the main screen.
        /// </summary>
        public static Game EnterNewPlayer(Action<PlayerState> change = null)
        {
            return StartPlayer(out _, change);
        }

        /// <summary>
        /// The text of the newest shown object whose path ends with the name.
        /// </summary>
        public string TextOf(string name)
        {
            var line = Show().LastOrDefault(l => ("/" + l.Split(' ')[0]).EndsWith("/" + name));
            if (line == null)
            {
                return null;
            }
            var start = line.IndexOf("Text=\"", StringComparison.Ordinal) + 6;
            return line.Substring(start, line.IndexOf('"', start) - start);
        }
    }
}
