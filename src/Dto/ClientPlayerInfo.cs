/*
 * Full player snapshot grouping the player, hero, skills, daily counters, fight data and offline
 * reward.
 */
namespace Hotfix.Dto
{
    public class ClientPlayerInfo
    {
        //玩家角色模型
        public ClientPlayer Player { get; set; }
        
        //英雄角色模型
        public ClientHero Hero { get; set; }
        
        //英雄技能
        public ClientHeroSkills Skills { get; set; }
        
        //每日
        public ClientDaily Daily { get; set; }

        //战斗信息
        public ClientFightData FightData { get; set; }
        
        //离线奖励
        public ClientOfflineReward Reward { get; set; }
    }
}
