/*
 * Checks the cost tables for raising stats, levelling skills and rebirth against fixed numbers,
 * calling the hero helpers and ConfigSkill directly.
 */
using Hotfix;
using Xunit;

namespace Tests.Rules
{
    public class HeroRulesTests
    {
        public HeroRulesTests()
        {
            // The server's start loads the skill configs the rules read.
            TestServer.Instance.ToString();
        }

        [Fact]
        public void StatCost_StepsUpEverySevenPoints_AndARefundGivesBackWhatWasSpent()
        {
            Assert.Equal(2, HeroStatusHelper.GetStatusCost(1));
            Assert.Equal(2, HeroStatusHelper.GetStatusCost(7));
            Assert.Equal(3, HeroStatusHelper.GetStatusCost(8));
            // Cost 2 for values 1 to 7, 3 from 8, 4 at 15: one step up per seven points.
            Assert.Equal(4, HeroStatusHelper.GetStatusCost(15));
            var spent = 0;
            for (var v = 1; v < 10; v++)
            {
                spent += HeroStatusHelper.GetStatusCost(v);
            }
            // Values 1 to 9 are paid: seven at 2 and two at 3 make 20.
            Assert.Equal(20, spent);
            // The refund is twice what was spent, 40.
            Assert.Equal(2 * spent, HeroStatusHelper.GetRevertPoints(10, 1, 1, 1, 1, 10));
        }

        [Fact]
        public void SkillCost_NoviceSkillsUseTheSmallTable_ClassSkillsTheLargeOne()
        {
            Assert.Equal(20, ConfigSkill.GetHeroSkill(15).GetLvUpCost(2));
            Assert.Equal(4000, ConfigSkill.GetHeroSkill(101).GetLvUpCost(2));
            // Skill 15 costs 20 for level 2; skills 101 and 103 cost 4000 and 9000.
            Assert.Equal(9000, ConfigSkill.GetHeroSkill(103).GetLvUpCost(3));
        }

        [Fact]
        public void RebirthCost_GrowsByTenThousandEachTime_AndRebirthPointsStopAfterSeven()
        {
            Assert.Equal(20000, NumbericHelper.GetHeroResetCostCoin(1));
            Assert.Equal(30000, NumbericHelper.GetHeroResetCostCoin(2));
            Assert.Equal(51 + 350, HeroStatusHelper.GetRevertPoints(1, 1));
            // Points add 350 per rebirth over a base of 51 and stop at seven, so nine rebirths
            // give the same as seven.
            Assert.Equal(51 + 7 * 350, HeroStatusHelper.GetRevertPoints(1, 9));
        }
    }
}
