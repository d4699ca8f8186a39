using System.Collections.Generic;

namespace Hotfix
{
    /// <summary>
    /// The monsters of the dungeon and boss rounds, by id. A monster's level follows the round it serves and its six
    /// stats follow its level; its class is one that ConfigHero's HP tables hold.
    /// </summary>
    public static class ConfigsMonster
    {
        public static Dictionary<int, ConfigFBExp.Monster> Monsters;

        private static readonly HeroType[] baseTypes =
        {
            HeroType.Sword, HeroType.Magician, HeroType.Thief, HeroType.Acolyte, HeroType.Archer,
        };

        private static readonly HeroType[] advancedTypes =
        {
            HeroType.Knight, HeroType.Crusader, HeroType.Assassin, HeroType.Rogue, HeroType.Wizard,
            HeroType.Sage, HeroType.Priest, HeroType.Monk, HeroType.Hunter, HeroType.Bard,
        };

        /// <summary>
        /// A repeat call rebuilds the table.
        /// </summary>
        public static void Init()
        {
            Monsters = new Dictionary<int, ConfigFBExp.Monster>();

            // Exp dungeon: monster n serves round n (1 to 16); quality rises every four rounds.
            for (var id = 1; id <= 16; id++)
            {
                Add(id, (HeroQuality)((id - 1) / 4), baseTypes[(id - 1) % baseTypes.Length], id * 5 - 4);
            }

            // Equipment dungeon: round 1 uses 21; round 2 uses 22 and 23; round 3 uses 26, 28 and 31; round 4 uses
            // 33, 34, 35 and 38.
            Add(21, HeroQuality.Green, advancedTypes[0], 20);
            Add(22, HeroQuality.Blue, advancedTypes[1], 40);
            Add(23, HeroQuality.Blue, advancedTypes[2], 40);
            Add(26, HeroQuality.Purple, advancedTypes[3], 60);
            Add(28, HeroQuality.Purple, advancedTypes[4], 60);
            Add(31, HeroQuality.Purple, advancedTypes[5], 60);
            Add(33, HeroQuality.Purple, advancedTypes[6], 80);
            Add(34, HeroQuality.Purple, advancedTypes[7], 80);
            Add(35, HeroQuality.Purple, advancedTypes[8], 80);
            Add(38, HeroQuality.Purple, advancedTypes[9], 80);

            // Bosses: boss n (2001 to 2010) serves boss round n.
            for (var n = 1; n <= 10; n++)
            {
                Add(2000 + n, HeroQuality.Boss, advancedTypes[n - 1], 10 + n * 10);
            }
        }

        private static void Add(int id, HeroQuality quality, HeroType heroType, int level)
        {
            var stat = 1 + level / 2;
            Monsters.Add(id, new ConfigFBExp.Monster
            {
                Id = id,
                Quality = quality,
                HeroType = heroType,
                Level = level,
                Str = stat,
                Agi = stat,
                Vit = stat,
                Int = stat,
                Dex = stat,
                Luk = stat,
            });
        }
    }
}
