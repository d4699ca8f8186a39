/*
 * Static holders for the client's loaded game state. Helpers such as ADHelper.ShowBonus and
 * ClientFightPowerHelper read and write them directly. Every member is static even though the
 * class derives from Entity.
 */
using Hotfix.Dto;

namespace Hotfix
{
    public class Data : Entity
    {
        public static int UnreadMailCount { get; set; }
        public static ClientPlayer Player { get; set; }
        public static ClientHero Hero { get; set; }
        public static ClientHeroSkills Skills { get; set; }
        public static ClientDaily Daily { get; set; }
        public static ClientFightData FightData { get; set; }
        public static ClientArenaList ArenaList { get; set; }
        public static ClientPlayerPackage Package { get; set; }
        public static ClientPlayerStorage Storage { get; set; }
    }
}
