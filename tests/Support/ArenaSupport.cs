using System.Linq;
using GameServer;

namespace Tests
{
    public static partial class TestServer
    {
        public const string Password = "secret1";

        /// <summary>
        /// Makes the player's hero strong enough to end an arena round at once, or weak as a new one.
        /// </summary>
        public static void SetStrength(PlayerState p, int value)
        {
            lock (Instance.State)
            {
                p.Hero.Str = value;
                p.Hero.Agi = value;
                p.Hero.Vit = value;
                p.Hero.Dex = value;
            }
        }
    }

    public sealed partial class Game
    {
        /// <summary>
        /// Logs the player in, then opens the arena tab: ButtonFight, ToggleArena, the own row filled.
        /// </summary>
        public void OpenArena(string userName, PlayerState self)
        {
            EnterMain(userName, TestServer.Password);
            Click("ButtonFight");
            Click("ToggleArena");
            WaitFor("GroupArena/ItemSelf/Name", self.Player.Name);
        }
    }
}
