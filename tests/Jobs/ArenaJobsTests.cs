/*
 * End-to-end tests of the arena screens. Each test makes players through TestServer.NewPlayer,
 * which returns a pair whose second item is the server-side player record; both items go to
 * Game.OpenArena, and the test then drives the arena by clicking and waiting for shown texts.
 * Cases are set up by changing that record under a lock on TestServer.Instance.State, or through
 * TestServer.SetStrength. Results are checked both on screen and, where needed, in the record.
 * Every test quits its game and then asserts that its Errors are empty.
 */
using System.Linq;
using Hotfix;
using Xunit;

namespace Tests.Jobs
{
    public class ArenaJobsTests
    {
        /// <summary>
        /// The line after the row's Name line (rows list Name, Rank, FightPower, Button in this order).
        /// </summary>
        private static string RankOfRow(Game game, string name)
        {
            var show = game.Show();
            // Uses the last Name line for that player in the show output; the line right after it
            // must be the row's Rank, and a Name line at the very end would make the index run
            // past the list.
            var index = show.FindLastIndex(l => l.EndsWith($"GroupArena/Content/Item(Clone)/Name Text=\"{name}\""));
            Assert.True(index >= 0, $"no row of {name}");
            return show[index + 1];
        }

        [Fact]
        public void ArenaList_ShowsOpponentsSelfAndCount_AndRefreshAsksAgain()
        {
            var (_, foe) = TestServer.NewPlayer();
            var (user, me) = TestServer.NewPlayer();
            using var game = new Game();
            game.OpenArena(user, me);
            // The foe's row shows the foe's rank, the own row shows this player's rank, and all
            // five challenges are left.
            Assert.EndsWith($"Rank Text=\"排名 {foe.ArenaRank}\"", RankOfRow(game, foe.Player.Name));
            game.WaitFor("GroupArena/ItemSelf/Rank", $"\"排名 {me.ArenaRank}\"");
            game.WaitFor("GroupArena/TextTimes", "挑战次数: 5/5");

            // Ranks are swapped on the server, so Refresh must fetch the list again: with foe at 3
            // and this player at 4, the own row then shows 3.
            int rank;
            lock (TestServer.Instance.State)
            {
                rank = foe.ArenaRank;
                foe.ArenaRank = me.ArenaRank;
                me.ArenaRank = rank;
            }
            game.Click("GroupArena/ButtonRefresh");
            game.WaitFor("GroupArena/ItemSelf/Rank", $"\"排名 {rank}\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Challenge_WinReplaysAndRefreshes_AndNoChallengeLeftShowsTip()
        {
            var (_, foe) = TestServer.NewPlayer();
            var (user, me) = TestServer.NewPlayer();
            // Strength 300 makes this player win, and Count 1 leaves one challenge, so after the
            // fight the counter reads 0/5.
            TestServer.SetStrength(me, 300);
            lock (TestServer.Instance.State)
            {
                me.Daily.Arena.Count = 1;
            }
            // Read before the fight, because the win gives this player the foe's old rank.
            var foeRank = foe.ArenaRank;
            using var game = new Game();
            game.OpenArena(user, me);
            game.Click("Content/Item(Clone)/Button");
            game.WaitFor("Detail/TextTitle", "竞技场");
            game.WaitFor("GroupArena/ItemSelf/Rank", $"\"排名 {foeRank}\"");
            game.WaitFor("GroupArena/TextTimes", "挑战次数: 0/5");
            // With no challenges left the buy button appears, and a second challenge only brings a
            // tip.
            game.WaitFor("GroupArena/ButtonAdd");

            game.Click("Content/Item(Clone)/Button");
            game.WaitFor("ContentText", "挑战次数不足");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void BuyChallenge_AlertWithPrice_SpendsDiamondsForOneMore()
        {
            var (user, me) = TestServer.NewPlayer();
            lock (TestServer.Instance.State)
            {
                // No challenges left and 12 diamonds: the alert names the first purchase's price,
                // and after OK the counter reads 1/5 and the diamond text is 12 minus that price.
                me.Daily.Arena.Count = 0;
                me.Player.Diamond = 12;
            }
            using var game = new Game();
            game.OpenArena(user, me);
            game.Click("GroupArena/ButtonAdd");
            game.WaitFor("UI_Alert(Clone)/Content", $"{ConfigArena.GetBuyCountCost(0)}钻石");
            game.Click("ButtonOK");
            game.WaitFor("GroupArena/TextTimes", "挑战次数: 1/5");
            game.WaitFor("UIMain(Clone)/TextD", $"\"{12 - ConfigArena.GetBuyCountCost(0)}\"");
            // Once a challenge is bought, the buy button goes away.
            game.WaitGone("GroupArena/ButtonAdd");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void BuyChallenge_WithTooFewDiamonds_ShowsTipAndKeepsTheCount()
        {
            var (user, me) = TestServer.NewPlayer();
            lock (TestServer.Instance.State)
            {
                me.Daily.Arena.Count = 0;
                // One diamond short of the first price: OK brings a tip and the counter stays at
                // 0/5.
                me.Player.Diamond = ConfigArena.GetBuyCountCost(0) - 1;
            }
            using var game = new Game();
            game.OpenArena(user, me);
            game.Click("GroupArena/ButtonAdd");
            game.Click("ButtonOK");
            game.WaitFor("ContentText", "钻石不足");
            game.WaitFor("GroupArena/TextTimes", "挑战次数: 0/5");
            game.Quit();
            lock (TestServer.Instance.State)
            {
                // After the game has quit, the server's purchase count must still be 0.
                Assert.Equal(0, me.Daily.Arena.BuyCount);
            }
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Ranking_ShowsMyRankWithItsRewardAndTheOthers()
        {
            var (_, foe) = TestServer.NewPlayer();
            var (user, me) = TestServer.NewPlayer();
            using var game = new Game();
            game.OpenArena(user, me);
            game.Click("GroupArena/ButtonRank");
            // The reward for this player's rank comes from ConfigArena; the own row must show its
            // diamond, coin and glory amounts.
            var reward = ConfigArena.GetReward(me.ArenaRank);
            game.WaitFor("UIPop_ArenaRank(Clone)/ItemSelf/Rank", $"我的排名：{me.ArenaRank}\"");
            game.WaitFor("UIPop_ArenaRank(Clone)/ItemSelf/TextD", $"\"{reward.Diamond}\"");
            game.WaitFor("UIPop_ArenaRank(Clone)/ItemSelf/TextC", $"\"{reward.Coin}\"");
            game.WaitFor("UIPop_ArenaRank(Clone)/ItemSelf/TextG", $"\"{reward.Glory}\"");
            game.WaitFor("UIPop_ArenaRank(Clone)/Content/Item(Clone)/Name", $"\"{foe.Player.Name}\"");
            game.WaitFor("UIPop_ArenaRank(Clone)/Content/Item(Clone)/Union", "尚未加入");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Lineup_OpensFromOwnRow_AndButtonOnPutsTheCurrentClass()
        {
            var (user, me) = TestServer.NewPlayer();
            using var game = new Game();
            game.OpenArena(user, me);
            game.Click("GroupArena/ItemSelf/Button");
            game.WaitFor("UIPop_ArenaSet(Clone)/ButtonOn");
            lock (TestServer.Instance.State)
            {
                // The class is changed on the server after the lineup window has opened; ButtonOn
                // must then leave exactly one hero, a Knight, in the server's lineup.
                me.Hero.HeroType = HeroType.Knight;
            }
            game.Click("UIPop_ArenaSet(Clone)/ButtonOn");
            game.Run("wait 0.5");
            game.WaitFor("UIPop_ArenaSet(Clone)/ButtonOn");
            game.Quit();
            lock (TestServer.Instance.State)
            {
                Assert.Equal(HeroType.Knight, me.ArenaSet.PosHeros.Single().HeroType);
            }
            // The client log must show the call to the lineup endpoint.
            Assert.Contains("/v1/arena/crtHeroOn", game.Log);
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void History_ShowsTheLostFight_AndARowReplaysIt()
        {
            var (_, foe) = TestServer.NewPlayer();
            var (user, me) = TestServer.NewPlayer();
            // The foe is made stronger, so this player loses and the history row shows a loss.
            TestServer.SetStrength(foe, 300);
            using var game = new Game();
            game.OpenArena(user, me);
            game.Click("Content/Item(Clone)/Button");
            game.WaitFor("Detail/TextTitle", "竞技场");
            game.WaitFor("Detail/FightDefault/ButtonRefresh");

            game.Click("GroupArena/ButtonHistory");
            game.WaitFor("UIPop_ArenaHistory(Clone)/Content/Item(Clone)/Name", $"\"{foe.Player.Name}\"");
            game.WaitFor("UIPop_ArenaHistory(Clone)/Content/Item(Clone)/Win", "\"败\"");
            // Clicking the row replays the fight: the fight view comes back and the history popup
            // closes.
            game.Click("UIPop_ArenaHistory(Clone)/Content/Item(Clone)/Button");
            game.WaitFor("Detail/TextTitle", "竞技场");
            game.WaitGone("UIPop_ArenaHistory(Clone)");
            game.WaitFor("Detail/FightDefault/ButtonRefresh");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Rules_ShowTheRulesTable()
        {
            var (user, me) = TestServer.NewPlayer();
            using var game = new Game();
            game.OpenArena(user, me);
            game.Click("GroupArena/ButtonInfo");
            game.WaitFor("UIPop_InfoWindow(Clone)/Title", "竞技说明");
            // The rules content must include the reward line for first rank.
            game.WaitFor("UIPop_InfoWindow(Clone)/Content", "第1名：钻石x500");
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
