/*
 * Checks the main screen of a client session: the offline-reward alert, which tab shows which
 * panel, the currency and fight-power labels and how they follow a mail reward and an unequip, and
 * the mail badge count. Accounts come from TestServer.NewAccount. Their server state is set or
 * read only under the lock on TestServer.Instance.State. Expected texts are built from that same
 * state, so the tests compare what the client shows with what the server holds. Each test ends by
 * quitting the game and expecting no recorded errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Hotfix;
using Hotfix.Dto;
using Xunit;

namespace Tests.Jobs
{
    public class MainJobsTests
    {
        /// <summary>
        /// Runs once for the exp round and once for the equipment round, and the expected alert
        /// text differs between them.
        /// </summary>
        [Theory]
        [InlineData(RoundType.Exp)]
        [InlineData(RoundType.Equipment)]
        public void OfflineReward_ShowsItsAlert(RoundType floor)
        {
            var name = TestServer.NewName();
            var p = TestServer.NewAccount(name, "secret1", TestServer.NewName("n"));
            lock (TestServer.Instance.State)
            {
                // Setting Since to 100 seconds ago gives the player an offline stretch to be
                // rewarded for on entering.
                p.Zone = new ZoneFight { Type = floor, Index = 0, Since = DateTime.Now.AddSeconds(-100) };
            }
            using var game = new Game();
            game.EnterMain(name, "secret1");
            string expected;
            // The expected text is read after entering, so it holds whatever exp, package and coin
            // values the login left on the server.
            lock (TestServer.Instance.State)
            {
                expected = floor == RoundType.Exp
                    ? $"在升级区获得经验[{p.Hero.Exp}] 金币[{p.Player.Coin}]"
                    : $"在装备区获得装备[{p.Package.Equipments.Count}]件 金币[{p.Player.Coin}](背包满后自动出售)";
            }
            game.WaitFor("Content", $"Text=\"{expected}\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void MainTabs_ShowTheirPanelAndHideTheOthers()
        {
            var name = TestServer.NewName();
            TestServer.NewAccount(name, "secret1", TestServer.NewName("n"));
            using var game = new Game();
            game.EnterMain(name, "secret1");
            // Each tab passes only when the shown lines contain its own panel prefix and none of
            // the other four.
            var panels = new[] { "UIHero(Clone)/", "UIEquip(Clone)/", "UIFB(Clone)/", "UIFight(Clone)/", "UISystem(Clone)/" };
            // A null value marks a tab that must leave all five panels hidden.
            var tabs = new Dictionary<string, string>
            {
                { "ButtonEquip", "UIEquip(Clone)/" },
                { "ButtonFB", "UIFB(Clone)/" },
                { "ButtonFight", "UIFight(Clone)/" },
                { "ButtonSys", "UISystem(Clone)/" },
                { "ButtonLab", null },
                { "ButtonHero", "UIHero(Clone)/" },
                { "ButtonRoom", null },
            };
            foreach (var tab in tabs)
            {
                game.Click("UIMain(Clone)/" + tab.Key);
                var shown = game.Show();
                var visible = panels.Where(panel => shown.Any(l => l.StartsWith(panel))).ToList();
                // Equal compares whole sequences, so a second visible panel fails, and so does any
                // panel shown for a null tab.
                Assert.Equal(tab.Value == null ? new string[0] : new[] { tab.Value }, visible);
            }
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void Currencies_ShowThePlayersValuesAndFollowTheirEvents()
        {
            var name = TestServer.NewName();
            var p = TestServer.NewAccount(name, "secret1", TestServer.NewName("n"));
            long bare;
            long worn;
            lock (TestServer.Instance.State)
            {
                // Power is computed with no equipment, then again after the weapon is both worn
                // and put in the package, so the unload at the end can be checked against the bare
                // value.
                bare = ClientFightPowerHelper.GetFightPower(p.Player, p.Hero, p.Skills);
                var weapon = TestServer.Instance.CreateEquipment(1);
                p.Player.Equipments.Add(weapon);
                p.Package.Equipments.Add(weapon);
                worn = ClientFightPowerHelper.GetFightPower(p.Player, p.Hero, p.Skills);
                // 12345 coin shows as 1.23万, and after the mail's 1000 more the 13345 shows as
                // 1.33万.
                p.Player.Coin = 12345;
                p.Player.Diamond = 88;
                p.Player.GloryCoin = 7;
                // Clearing the starting mails makes this one the only row, so the first
                // Item(Clone) clicked is this mail.
                p.Mails.Clear();
                p.Mails.Add(new MailState
                {
                    MailId = TestServer.Instance.State.NewId(),
                    IsSystem = true,
                    Title = "补偿",
                    Content = "货币",
                    Rewards = new List<ClientMailReward>
                    {
                        new ClientMailReward { Id = (int)ItemBaseId.Coin, Count = 1000 },
                        new ClientMailReward { Id = (int)ItemBaseId.Diamond, Count = 12 },
                        new ClientMailReward { Id = (int)ItemBaseId.GloryCoin, Count = 5 },
                    },
                });
            }
            // Without this check, a weapon that adds no power would let the final unload check
            // pass without showing anything.
            Assert.True(worn > bare);
            using var game = new Game();
            game.EnterMain(name, "secret1");
            var shown = game.Show();
            Assert.Contains("UIMain(Clone)/TextC Text=\"1.23万\"", shown);
            Assert.Contains("UIMain(Clone)/TextD Text=\"88\"", shown);
            Assert.Contains("UIMain(Clone)/TextG Text=\"7\"", shown);
            Assert.Contains($"UIMain(Clone)/TextFightPower Text=\"战力 {worn}\"", shown);

            game.Click("RewardGroup/Group/Item(Clone)");
            game.WaitFor("UIPop_RewardMail(Clone)/Content/Item(Clone)/Title", "补偿");
            game.Click("UIPop_RewardMail(Clone)/Content/Item(Clone)");
            game.WaitFor("UIPop_ReceiveMail(Clone)/Button");
            game.Click("UIPop_ReceiveMail(Clone)/Button");
            // The labels must follow the reward: coin 12345+1000, diamond 88+12=100, glory 7+5=12.
            game.WaitFor("UIMain(Clone)/TextC", "1.33万");
            game.WaitFor("UIMain(Clone)/TextD", "\"100\"");
            game.WaitFor("UIMain(Clone)/TextG", "\"12\"");

            game.Click("UIMain(Clone)/ButtonEquip");
            game.Click("E1/Border");
            game.WaitFor("ButtonUnload");
            game.Click("ButtonUnload");
            // Unloading the weapon from slot E1 must bring the label back to the power computed
            // with no equipment.
            game.WaitFor("UIMain(Clone)/TextFightPower", $"战力 {bare}\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void MailBadge_ShowsTheUnreadCountOfTheAnswers()
        {
            var name = TestServer.NewName();
            var p = TestServer.NewAccount(name, "secret1", TestServer.NewName("n"));
            using var game = new Game();
            game.EnterMain(name, "secret1");
            game.WaitFor("RewardGroup/Group/Item(Clone)/TextCnt", "Text=\"2\"");

            lock (TestServer.Instance.State)
            {
                // 100 extra unread mails on top of the starting 2 make 102, yet the badge is
                // expected to show 99.
                for (var i = 0; i < 100; i++)
                {
                    p.Mails.Add(new MailState { MailId = TestServer.Instance.State.NewId(), IsSystem = true, Title = "公告", Content = "" });
                }
            }
            game.Click("RewardGroup/Group/Item(Clone)");
            game.WaitFor("RewardGroup/Group/Item(Clone)/TextCnt", "Text=\"99\"");

            lock (TestServer.Instance.State)
            {
                // Receiving all but the first mail leaves one unread, so the badge must read 1
                // after the popup is closed and opened again.
                p.Mails.Skip(1).ToList().ForEach(m => m.Received = true);
            }
            game.Click("UIPop_RewardMail(Clone)/ButtonClose");
            game.Click("RewardGroup/Group/Item(Clone)");
            game.WaitFor("RewardGroup/Group/Item(Clone)/TextCnt", "Text=\"1\"");
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
