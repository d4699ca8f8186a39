/*
 * Drives one endpoint per game area through the client's Api classes against the test server
 * running in the same process, then checks the server's ServerState and, where it applies, the
 * client's Data. Each test calls Engine.Start first, which sets the engine up once and clears the
 * log, so Engine.Errors at the end holds only failures from that test. Engine.Await runs frames
 * until the call's task completes.
 */
using System.Linq;
using GameServer;
using Hotfix;
using Hotfix.Dto;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One endpoint of each area, driven through the client's own Api classes in this process; each checks the
    /// server state it changed.
    /// </summary>
    public class ServerTests
    {
        /// <summary>
        /// Every read or write of this shared state below happens inside lock (State), the same
        /// lock the support code takes.
        /// </summary>
        private static ServerState State => TestServer.Instance.State;

        [Fact]
        public void Account_RegisterAndLogin_RefuseATakenNameAndAWrongPassword()
        {
            Engine.Start();
            var name = TestServer.NewName();

            Assert.True(Engine.Await(ApiAccount.Register(name, "secret1")));
            // Registering the taken name again fails.
            Assert.False(Engine.Await(ApiAccount.Register(name, "secret2")));
            // The wrong password fails before the right one succeeds.
            Assert.False(Engine.Await(ApiAccount.Login(name, "secret2")));
            Assert.True(Engine.Await(ApiAccount.Login(name, "secret1")));

            lock (State)
            {
                Assert.Equal("secret1", State.Accounts[name].Password);
                // The server keeps the password as given, and the client holds the token the
                // server issued.
                Assert.Equal(State.Accounts[name].Token, ServiceHelper.Token);
            }
            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// After loginZone the calls go to the address it answered, not to the login server's.
        /// </summary>
        [Fact]
        public void Zone_LoginZone_SendsLaterCallsToTheZoneAddress()
        {
            Engine.Start();
            var name = TestServer.NewName();
            // NewAccount makes the account straight on the server, without a register call.
            TestServer.NewAccount(name, "secret1");
            Assert.True(Engine.Await(ApiAccount.Login(name, "secret1")));

            var zone = Engine.Await(ApiAccount.GetLatestZone());
            // The zone the server reports as latest is the one logged into.
            Assert.True(Engine.Await(ApiAccount.LoginZone(zone.ZoneId)));

            // Pointing the client's base address elsewhere and still getting an answer shows the
            // call goes to the zone address.
            ServiceHelper.Init("http://127.0.0.1:9");
            try
            {
                Assert.Equal(0, Engine.Await(ApiPlayer.HasPlayer()));
            }
            finally
            {
                // Restores the base address even when the assert fails, so later tests still reach
                // the server.
                ServiceHelper.Init(TestServer.Instance.BaseAddress);
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Player_CreatePlayer_MakesANoviceWithItsWelcomeMails()
        {
            Engine.Start();
            var name = TestServer.NewName();
            var nick = TestServer.NewName("n");
            TestServer.NewAccount(name, "secret1");
            Assert.True(Engine.Await(ApiAccount.Login(name, "secret1")));
            Assert.Equal(0, Engine.Await(ApiPlayer.HasPlayer()));

            Assert.True(Engine.Await(ApiPlayer.CreatePlayer(nick)));

            // No player before the call, one after.
            Assert.Equal(1, Engine.Await(ApiPlayer.HasPlayer()));
            lock (State)
            {
                var p = State.Players.Values.Single(x => x.Player.Name == nick);
                Assert.Equal(HeroType.Sword, p.Hero.HeroType);
                Assert.Equal(1, p.Hero.Level);
                // The new hero is a level 1 Sword, and the player has two unread mails.
                Assert.Equal(2, p.UnreadMailCount());
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Hero_SkillLevelUp_PaysCoin_AndTooLittleCoinAnswersFalse()
        {
            Engine.Start();
            var p = Engine.Enter();
            lock (State)
            {
                // Enough coin for the level-up is set on the server directly.
                p.Player.Coin = 1000000;
            }

            Assert.True(Engine.Await(ApiHero.SkillLevelUp(1)));

            // The cost of raising skill 1 to level 2, read from the same config the server reads.
            var cost = ConfigSkill.GetHeroSkill(1).GetLvUpCost(2);
            lock (State)
            {
                Assert.Equal(2, p.Skills.GetSkill(1).Lv);
                Assert.Equal(1000000 - cost, p.Player.Coin);
                // The client's Data copy of the coin follows the server's.
                Assert.Equal(p.Player.Coin, Data.Player.Coin);
                p.Player.Coin = 0;
            }
            // With no coin the call answers false, and the level stays 2.
            Assert.False(Engine.Await(ApiHero.SkillLevelUp(1)));
            lock (State)
            {
                Assert.Equal(2, p.Skills.GetSkill(1).Lv);
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Item_EquipLoad_WearsThePiece()
        {
            Engine.Start();
            var p = Engine.Enter();
            ClientEquipment piece;
            lock (State)
            {
                // A piece is taken from the welcome mail rewards and put straight into the
                // package, without claiming the mail.
                piece = p.Mails.SelectMany(m => m.Rewards).First(r => r.Equips != null).Equips[0];
                p.Package.Equipments.Add(piece);
            }

            var worn = Engine.Await(ApiItem.EquipLoad(piece.Id));

            // The answer lists the piece as the only worn equipment.
            Assert.Equal(new[] { piece.Id }, worn.Equipments.Select(e => e.Id));
            lock (State)
            {
                Assert.True(p.IsWorn(piece.Id));
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Fight_GetExpIndex_PutsTheHeroOnThatFloor()
        {
            Engine.Start();
            var p = Engine.Enter();

            var round = Engine.Await(ApiFight.GetExpIndex(2));

            // The right side's monsters come in the order of floor 2's units in ConfigFBExp.
            Assert.Equal(ConfigFBExp.Rounds[2].Units.Select(u => u.Monster.Id), round.Info.Right.Heroes.Select(h => h.MonsterId));
            lock (State)
            {
                Assert.Equal(RoundType.Exp, p.Zone.Type);
                Assert.Equal(2, p.Zone.Index);
                // Both the player's zone and the saved exp index move to floor 2.
                Assert.Equal(2, p.FightData.ExpIndex);
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Arena_Challenge_SpendsADailyChallengeAndRecordsIt()
        {
            Engine.Start();
            // The enemy player is made directly on the server.
            var enemy = TestServer.NewAccount(TestServer.NewName(), "secret1", TestServer.NewName("n"));
            var p = Engine.Enter();
            int count;
            lock (State)
            {
                count = p.Daily.Arena.Count;
            }

            var result = Engine.Await(ApiArena.Challenge(enemy.Player.PlayerId));

            lock (State)
            {
                Assert.Equal(count - 1, p.Daily.Arena.Count);
                Assert.Equal(p.Daily.Arena.Count, result.DailyArena.Count);
                Assert.Equal(enemy.Player.PlayerId, p.ArenaHistory[0].Data.EnemyId);
                // One daily challenge is spent, the answer carries the new count, and the first
                // history entry names the enemy and records a win exactly when WinSide is 1.
                Assert.Equal(result.Info.Result.WinSide == 1, p.ArenaHistory[0].Data.Win);
            }
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void Store_AdBonus_GrantsOneBonusAndCountsIt()
        {
            Engine.Start();
            var p = Engine.Enter();

            // AdBonusBegin answers the server's ad slot id; AdBonusEnd then grants the bonus.
            Assert.Equal(GameServer.Server.AdSlotId, Engine.Await(ApiStore.AdBonusBegin()));
            var bonus = Engine.Await(ApiStore.AdBonusEnd());

            Assert.Equal(1, bonus.C);
            lock (State)
            {
                Assert.Equal(1, p.Daily.Ad.Count);
                // One bonus, counted once, and no ad left pending.
                Assert.False(p.AdPending);
            }
            Assert.Empty(Engine.Errors);
        }
    }
}
