/*
 * Checks the daily ad bonus in the system screen's shop group and the toggle that hides that
 * group. A normal player plays an ad, gets the reward alert and sees the count rise to its
 * maximum, and a further press is then refused. A VIP player gets the reward with no ad played.
 * Daily counts and VIP are set on the server state under its lock before the client enters.
 */
using Xunit;

namespace Tests.Jobs
{
    public class ShopJobsTests
    {
        [Fact]
        public void AdBonus_PlaysTheAd_ShowsRewardAndCount_ThenTheMaxStopsIt()
        {
            var (user, me) = TestServer.NewPlayer();
            int max;
            lock (TestServer.Instance.State)
            {
                max = me.Daily.Ad.Max;
                // Starting one below the maximum lets a single press reach it; with a max of 5,
                // the label goes from 4/5 to 5/5.
                me.Daily.Ad.Count = max - 1;
            }
            using var game = new Game();
            game.EnterMain(user, TestServer.Password);
            game.Click("ButtonSys");
            game.Click("ToggleShop");
            game.WaitFor("GroupShop/ButtonGet/TextLimit", $"每日上限：{max - 1}/{max}");
            game.Click("GroupShop/ButtonGet");
            game.WaitFor("UI_Alert(Clone)/Title", "获得奖励");
            game.WaitFor("UI_Alert(Clone)/Content", "获得");
            game.WaitFor("GroupShop/ButtonGet/TextLimit", $"每日上限：{max}/{max}");
            // This log line shows that an ad was actually played for the reward.
            Assert.Contains("[Ad] ad for slot", game.Log);
            game.Click("UI_Alert(Clone)/ButtonSingle");

            // A press after the maximum is reached must show the limit message instead of a
            // reward.
            game.Click("GroupShop/ButtonGet");
            game.WaitFor("ContentText", "次数已满");
            game.Quit();
            // Exactly one begin request in the log shows that the refused press never reached the
            // server.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(game.Log, "Req: .*getAdBonusBegin"));
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void AdBonus_ForVip_SkipsTheAdAndStillRewards()
        {
            var (user, me) = TestServer.NewPlayer();
            lock (TestServer.Instance.State)
            {
                me.Player.Vip = true;
            }
            using var game = new Game();
            game.EnterMain(user, TestServer.Password);
            game.Click("ButtonSys");
            game.Click("ToggleShop");
            game.Click("GroupShop/ButtonGet");
            game.WaitFor("UI_Alert(Clone)/Title", "获得奖励");
            // After one reward, the count reads 1 out of the maximum.
            game.WaitFor("GroupShop/ButtonGet/TextLimit", "每日上限：1/");
            game.Quit();
            // A VIP player's log must hold no ad line at all.
            Assert.DoesNotContain("[Ad]", game.Log);
            Assert.Empty(game.Errors);
        }

        [Fact]
        public void ToggleSetting_HidesTheShopGroup()
        {
            var (user, me) = TestServer.NewPlayer();
            using var game = new Game();
            game.EnterMain(user, TestServer.Password);
            game.Click("ButtonSys");
            game.Click("ToggleShop");
            game.WaitFor("GroupShop/ButtonGet");
            game.Click("ToggleSetting");
            game.WaitGone("GroupShop/ButtonGet");
            game.Quit();
            Assert.Empty(game.Errors);
        }
    }
}
