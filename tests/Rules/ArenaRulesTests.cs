using Hotfix;
using Xunit;

namespace Tests.Rules
{
    public class ArenaRulesTests
    {
        /// <summary>
        /// The rank window's reward follows the bands of the rules table (ArenaInfo) at their edges.
        /// </summary>
        [Theory]
        [InlineData(1, 500, 100000, 1000)]
        [InlineData(10, 210, 73000, 880)]
        [InlineData(11, 200, 71000, 860)]
        [InlineData(20, 200, 71000, 860)]
        [InlineData(21, 195, 68500, 840)]
        [InlineData(100, 190, 66500, 820)]
        [InlineData(101, 180, 64000, 800)]
        [InlineData(500, 150, 56000, 750)]
        [InlineData(1000, 120, 46500, 600)]
        [InlineData(1001, 100, 38500, 500)]
        public void Reward_FollowsTheRulesTable(int rank, int diamond, int coin, int glory)
        {
            ConfigArena.Init();
            var reward = ConfigArena.GetReward(rank);
            Assert.Equal((diamond, coin, glory), (reward.Diamond, reward.Coin, reward.Glory));
        }

        /// <summary>
        /// The price of one more challenge rises with the purchases made today.
        /// </summary>
        [Theory]
        [InlineData(0, 5)]
        [InlineData(1, 5)]
        [InlineData(2, 10)]
        [InlineData(4, 10)]
        [InlineData(5, 20)]
        [InlineData(8, 20)]
        [InlineData(9, 40)]
        [InlineData(13, 40)]
        [InlineData(14, 80)]
        [InlineData(19, 80)]
        public void BuyCountCost_RisesByTier(int bought, int cost)
        {
            Assert.Equal(cost, ConfigArena.GetBuyCountCost(bought));
        }
    }
}
