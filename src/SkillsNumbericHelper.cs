/*
 * Lookup tables for hero class changes. GetHeroTypeByType turns an int change type from 1 to 8
 * into a HeroType, and the int overloads route through it. From that HeroType come the six skill
 * ids the class gains, the three skill ids it requires and its display name. GetHeroTypeKey builds
 * a key string with its own separate numbering. GetHeroIdByType maps change types to fixed
 * numbers. IsMagicSkill reads the skill config.
 */
namespace Hotfix
{
    public static class SkillsNumbericHelper
    {
        public static bool IsMagicSkill(int skillId)
        {
            // A skill id without a config entry counts as not magic.
            Skill skill = ConfigSkill.GetHeroSkill(skillId);
            if (skill != null)
            {
                return skill.IsMagicSkill;
            }

            return false;
        }

        public static int[] GetChangedSKills(HeroType heroType)
        {
            // Each class gets six ids in its own hundred block, from Knight 101–106 through Monk
            // 801–806, in the same order as the change types 1 to 8.
            switch (heroType)
            {
                case HeroType.Knight:
                {
                    return new[] { 101, 102, 103, 104, 105, 106 };
                }
                case HeroType.Crusader:
                {
                    return new[] { 201, 202, 203, 204, 205, 206 };
                }
                case HeroType.Assassin:
                {
                    return new[] { 301, 302, 303, 304, 305, 306 };
                }
                case HeroType.Rogue:
                {
                    return new[] { 401, 402, 403, 404, 405, 406 };
                }
                case HeroType.Wizard:
                {
                    return new[] { 501, 502, 503, 504, 505, 506 };
                }
                case HeroType.Sage:
                {
                    return new[] { 601, 602, 603, 604, 605, 606 };
                }
                case HeroType.Priest:
                {
                    return new[] { 701, 702, 703, 704, 705, 706 };
                }
                case HeroType.Monk:
                {
                    return new[] { 801, 802, 803, 804, 805, 806 };
                }
                default:
                {
                    // Classes without a change list, including Sword and Unknown, get an empty
                    // array. Every call returns a new array, so callers may change it freely.
                    return new int[] { };
                }
            }
        }

        /// <summary>
        /// An out-of-range type becomes HeroType.Unknown and so yields an empty array.
        /// </summary>
        public static int[] GetRequireSKillByChange(int type) => GetRequireSKillByChange(GetHeroTypeByType(type));

        public static int[] GetRequireSKillByChange(HeroType heroType)
        {
            // Three required skill ids per class. Some ids are shared, for example 1 and 4 for
            // both Knight and Crusader, and 5 and 7 for both Assassin and Rogue.
            switch (heroType)
            {
                case HeroType.Knight:
                {
                    return new[] { 1, 2, 4 };
                }
                case HeroType.Crusader:
                {
                    return new[] { 1, 3, 4 };
                }
                case HeroType.Assassin:
                {
                    return new[] { 5, 7, 2 };
                }
                case HeroType.Rogue:
                {
                    return new[] { 5, 7, 8 };
                }
                case HeroType.Wizard:
                {
                    return new[] { 12, 13, 15 };
                }
                case HeroType.Sage:
                {
                    return new[] { 12, 13, 14 };
                }
                case HeroType.Priest:
                {
                    return new[] { 6, 9, 10 };
                }
                case HeroType.Monk:
                {
                    return new[] { 9, 10, 11 };
                }
                default:
                {
                    return new int[] { };
                }
            }
        }

        /// <summary>
        /// Out-of-range types map to Unknown and get the placeholder name.
        /// </summary>
        public static string GetHeroNameByChange(int type) => GetHeroNameByChange(GetHeroTypeByType(type));

        public static string GetHeroNameByChange(HeroType heroType)
        {
            switch (heroType)
            {
                case HeroType.Knight:
                {
                    return "剑卫";
                }
                case HeroType.Crusader:
                {
                    return "盾卫";
                }
                case HeroType.Assassin:
                {
                    return "暗杀者";
                }
                case HeroType.Rogue:
                {
                    return "毒行者";
                }
                case HeroType.Wizard:
                {
                    return "大法师";
                }
                case HeroType.Sage:
                {
                    return "战斗法师";
                }
                case HeroType.Priest:
                {
                    return "大祭司";
                }
                case HeroType.Monk:
                {
                    return "武官";
                }
                default:
                {
                    return "<无>";
                }
            }
        }

        public static HeroType GetHeroTypeByType(int type)
        {
            HeroType heroType;
            // The int overloads here use this numbering: 1 Knight, 2 Crusader, 3 Assassin, 4
            // Rogue, 5 Wizard, 6 Sage, 7 Priest, 8 Monk. Anything else becomes Unknown.
            switch (type)
            {
                case 1:
                {
                    heroType = HeroType.Knight;
                    break;
                }

                case 2:
                {
                    heroType = HeroType.Crusader;
                    break;
                }

                case 3:
                {
                    heroType = HeroType.Assassin;
                    break;
                }

                case 4:
                {
                    heroType = HeroType.Rogue;
                    break;
                }

                case 5:
                {
                    heroType = HeroType.Wizard;
                    break;
                }

                case 6:
                {
                    heroType = HeroType.Sage;
                    break;
                }

                case 7:
                {
                    heroType = HeroType.Priest;
                    break;
                }

                case 8:
                {
                    heroType = HeroType.Monk;
                    break;
                }
                default:
                {
                    heroType = HeroType.Unknown;
                    break;
                }
            }

            return heroType;
        }

        public static string GetHeroTypeKey(this HeroType type)
        {
            int itype;
            // This key uses its own numbering over fourteen classes, which differs from the
            // change-type numbering: Knight is 2 here but 1 in GetHeroTypeByType. Unlisted values,
            // including Unknown, get 15, and Wizard gives "card_type_hero5".
            switch (type)
            {
                case HeroType.Sword:
                    itype = 1;
                    break;
                case HeroType.Knight:
                    itype = 2;
                    break;
                case HeroType.Crusader:
                    itype = 3;
                    break;
                case HeroType.Magician:
                    itype = 4;
                    break;
                case HeroType.Wizard:
                    itype = 5;
                    break;
                case HeroType.Sage:
                    itype = 6;
                    break;
                case HeroType.Thief:
                    itype = 7;
                    break;
                case HeroType.Assassin:
                    itype = 8;
                    break;
                case HeroType.Rogue:
                    itype = 9;
                    break;
                case HeroType.Acolyte:
                    itype = 10;
                    break;
                case HeroType.Priest:
                    itype = 11;
                    break;
                case HeroType.Monk:
                    itype = 12;
                    break;
                case HeroType.Archer:
                    itype = 13;
                    break;
                case HeroType.Hunter:
                    itype = 14;
                    break;
                default:
                    itype = 15;
                    break;
            }

            return $"card_type_hero{itype}";
        }

        public static int GetHeroIdByType(int type)
        {
            // Maps change types 1 to 8 to fixed numbers, for example 1 to 11, 5 to 15 and 8 to 25.
            // Any other type gives -1.
            switch (type)
            {
                case 1: //骑士
                    return 11;
                case 2: //圣殿武士
                    return 13;
                case 3: //刺客
                    return 19;
                case 4: //贼人
                    return 21;
                case 5: //法师
                    return 15;
                case 6: //贤者
                    return 17;
                case 7: //祭司
                    return 23;
                case 8: //武僧
                    return 25;
                default:
                    return -1;
            }
        }
    }
}
