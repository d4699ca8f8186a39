/*
 * Runs the fight screens against a test server with a fresh player from Game.StartPlayer: the idle
 * fight against a dummy, the experience and equipment dungeons, a boss and the world boss's rules.
 * Time spent in a dungeon is faked by moving player.Zone.Since back, while holding the lock on
 * TestServer.Instance.State. Server values are read under that same lock and compared with the
 * alert texts.
 */
using GameServer;
using Hotfix;
using Xunit;

namespace Tests.Jobs
{
    public class FightJobsTests
    {
        /// <summary>
        /// long.MaxValue as text, the dummy's full HP; a shown HP that no longer starts with it
        /// means the dummy was hit.
        /// </summary>
        private const string DummyHp = "9223372036854775807";

        [Fact]
        public void IdleFight_HitsTheDummyAndRestarts()
        {
            using var game = Game.StartPlayer(out _);
            // The player's own card shows full HP of 40 at the start.
            game.WaitFor("UIUnits(Clone)/SSlot11/Card1(Clone)/Text", "40/40");
            game.WaitFor("UIUnits(Clone)/ESlot11/Card1(Clone)/Text", l => !l.Contains($"\"{DummyHp}/"));
            game.WaitFor("UIEffect(Clone)/TextNumRed(Clone)/Text", "Text=\"-");
            game.WaitGone("TextNumRed(Clone)");
            game.Click("FightDefault/ButtonRefresh");
            // The refresh restarts the fight, so the dummy is back at full HP.
            game.WaitFor("UIUnits(Clone)/ESlot11/Card1(Clone)/Text", $"\"{DummyHp}/{DummyHp}\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void ExpDungeon_ChangesFloorsAndEndsWithTheReward()
        {
            using var game = Game.StartPlayer(out var player);
            game.Click("UIMain(Clone)/ButtonFB");
            game.Click("UIFB(Clone)/Toggle1");
            game.Click("ButtonExp");
            game.WaitFor("TextTitle", "升级区 第1层");
            // On floor 1 the enemy shows a max HP of 40, unlike the dummy.
            game.WaitFor("UIUnits(Clone)/ESlot11/Card1(Clone)/Text", "/40\"");
            game.Click("ButtonExp");
            // A second start while the dungeon fight is running is refused with a message.
            game.WaitFor("ContentText", "正在战斗中");
            game.Click("ButtonN");
            game.WaitFor("TextTitle", "升级区 第2层");
            game.Click("ButtonP");
            game.WaitFor("TextTitle", "升级区 第1层");
            game.Click("ButtonP");
            game.WaitFor("ContentText", "已达最低层");
            lock (TestServer.Instance.State)
            {
                // Moving Since back 100 seconds makes the server count 100 seconds spent in the
                // dungeon when it ends.
                player.Zone.Since = player.Zone.Since.AddSeconds(-100);
            }
            game.Click("FightExp/ButtonE");
            var alert = game.WaitFor("UI_Alert(Clone)/Content", "在升级区获得经验[");
            lock (TestServer.Instance.State)
            {
                // The alert's experience and coin must match what the server stored. The fake 100
                // seconds must also raise the hero to level 3.
                Assert.Contains($"经验[{player.Hero.Exp}] 金币[{player.Player.Coin}]", alert);
                Assert.Equal(3, player.Hero.Level);
            }
            game.Click("ButtonSingle");
            game.WaitFor("UIMain(Clone)/TextC", $"Text=\"{player.Player.Coin}\"");
            game.Click("UIMain(Clone)/ButtonHero");
            game.WaitFor("Level/Level", "Text=\"3\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void EquipDungeon_EndsWithCoinAndNewPieces()
        {
            using var game = Game.StartPlayer(out var player);
            game.Click("UIMain(Clone)/ButtonFB");
            game.Click("GroupCommon/ButtonEquip");
            game.WaitFor("TextTitle", "装备区 第1层");
            lock (TestServer.Instance.State)
            {
                // Twice the drop interval is faked, and the alert must report exactly 2 pieces.
                player.Zone.Since = player.Zone.Since.AddSeconds(-2 * Server.EquipDropSeconds);
            }
            game.Click("FightExp/ButtonE");
            var alert = game.WaitFor("UI_Alert(Clone)/Content", "在装备区获得装备[2]件 金币[");
            lock (TestServer.Instance.State)
            {
                Assert.Contains($"金币[{player.Player.Coin}]", alert);
            }
            game.Click("ButtonSingle");
            game.WaitFor("UIMain(Clone)/TextC", $"Text=\"{player.Player.Coin}\"");
            game.Click("UIMain(Clone)/ButtonEquip");
            // Those 2 pieces are the only ones in the new player's backpack.
            game.WaitFor("GroupEquip/TextCnt", "背包 2/");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Boss_NeedsATicketAndAWinDropsItsReward()
        {
            using var game = Game.StartPlayer(out var player);
            game.Click("UIMain(Clone)/ButtonFB");
            game.Click("UIFB(Clone)/Toggle2");
            game.Click("ButtonBoss");
            game.WaitFor("UIPop_SelectBoss(Clone)/Content/Item(Clone)/TextLabel", "第8层");
            game.Click("Item(Clone)/ButtonSelect#0");
            game.WaitFor("ContentText", "BOSS入场券不足");
            lock (TestServer.Instance.State)
            {
                // Two tickets are added, and the stats are raised so that the hero can win the
                // boss fight.
                player.Package.Items.Add(new Hotfix.Dto.ClientItem { Id = TestServer.Instance.State.NewId(), ItemId = (int)ItemBaseId.BossEntryCard, Count = 2 });
                player.Hero.Str = 5000;
                player.Hero.Agi = 300;
                player.Hero.Dex = 300;
                player.Hero.Vit = 300;
            }
            game.Click("Item(Clone)/ButtonSelect#0");
            game.WaitFor("TextTitle", "BOSS 第1层");
            game.WaitGone("UIPop_SelectBoss(Clone)");
            game.WaitFor("ContentText", "获得<color=#ff1016>");
            lock (TestServer.Instance.State)
            {
                // Entering used one of the two tickets.
                Assert.Equal(1, player.ItemCount((int)ItemBaseId.BossEntryCard));
            }
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void WorldBoss_ShowsItsRules()
        {
            using var game = Game.StartPlayer(out _);
            game.Click("UIMain(Clone)/ButtonFB");
            game.Click("UIFB(Clone)/Toggle2");
            game.Click("ButtonWBoss");
            game.Click("UIPop_WorldBoss(Clone)/ButtonInfo");
            game.WaitFor("Title", "挑战说明");
            game.WaitFor("Content", "世界BOSS");
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
