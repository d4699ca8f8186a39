/*
 * Holds hero-type lookup data: two HP tables filled by the static constructor on first access to
 * the class, and three switch mappings. GetHeroTypeByType turns an int card-type code into a
 * HeroType, GetHeroNameByChange gives a display name for a HeroType, and GetHeroIdByType gives a
 * numeric id. Only Knight, Crusader, Assassin, Rogue, Wizard, Sage, Priest and Monk have names,
 * ids and card mappings; every other value falls to a default.
 */
using System.Collections.Generic;

namespace Hotfix
{
	public static class ConfigHero
	{
		public static Dictionary<HeroType, float> HPFactors;
		public static Dictionary<HeroType, int> HPTimes;

		public static string GetHeroNameByChange( HeroType heroType )
		{
			// Returned for any type not matched below, including types such as Sword that do have
			// HP table entries.
			string heroName = "<无>";
			switch( heroType )
			{
				case HeroType.Knight:
					heroName = "剑卫";
					break;
				case HeroType.Crusader:
					heroName = "盾卫";
					break;
				case HeroType.Assassin:
					heroName = "暗杀者";
					break;
				case HeroType.Rogue:
					heroName = "毒行者";
					break;
				case HeroType.Wizard:
					heroName = "大法师";
					break;
				case HeroType.Sage:
					heroName = "战斗法师";
					break;
				case HeroType.Priest:
					heroName = "大祭司";
					break;
				case HeroType.Monk:
					heroName = "武官";
					break;
				default:
					break;
			}
			return heroName;
		}

		public static HeroType GetHeroTypeByType( int type )
		{
			// Casting an int to an enum does not validate it, so unrecognised codes reach the
			// default and return Unknown instead of throwing.
			switch( (ConfigCardType)type )
			{
				case ConfigCardType.jianwei:
					return HeroType.Knight;
				case ConfigCardType.dunwei:
					return HeroType.Crusader;
				case ConfigCardType.anshaguizhe:
					return HeroType.Assassin;
				case ConfigCardType.duxingzhe:
					return HeroType.Rogue;
				case ConfigCardType.damofashi:
					return HeroType.Wizard;
				case ConfigCardType.zhandoufashi:
					return HeroType.Sage;
				case ConfigCardType.dasijiao:
					return HeroType.Priest;
				case ConfigCardType.wuguan:
					return HeroType.Monk;
				default:
					return HeroType.Unknown;
			}
		}

		public static int GetHeroIdByType( HeroType type )
		{
			switch( type )
			{
				case HeroType.Knight:
					return 11;
				case HeroType.Crusader:
					return 13;
				case HeroType.Assassin:
					return 19;
				case HeroType.Rogue:
					return 21;
				case HeroType.Wizard:
					return 15;
				case HeroType.Sage:
					return 17;
				case HeroType.Priest:
					return 23;
				case HeroType.Monk:
					return 25;
				default:
					// Any unmatched type, Unknown included, gets 1.
					return 1;
			}
		}

		/// <summary>
		/// Runs once, before the first access to any member. Dictionary.Add throws on a repeated
		/// key, so each type may be listed only once per table.
		/// </summary>
		static ConfigHero()
		{
			HPFactors = new Dictionary<HeroType, float>();
			// Fifteen types are listed, and Unknown is not one of them. A lookup with Unknown or
			// any other unlisted value throws.
			HPFactors.Add( HeroType.Sword, 0.7f );
			HPFactors.Add( HeroType.Knight, 1.5f );
			HPFactors.Add( HeroType.Crusader, 1.2f );
			HPFactors.Add( HeroType.Magician, 0.3f );
			HPFactors.Add( HeroType.Wizard, 0.55f );
			HPFactors.Add( HeroType.Sage, 0.75f );
			HPFactors.Add( HeroType.Thief, 0.5f );
			HPFactors.Add( HeroType.Assassin, 1.1f );
			HPFactors.Add( HeroType.Rogue, 0.85f );
			HPFactors.Add( HeroType.Acolyte, 0.4f );
			HPFactors.Add( HeroType.Priest, 0.75f );
			HPFactors.Add( HeroType.Monk, 0.6f );
			HPFactors.Add( HeroType.Archer, 0.5f );
			HPFactors.Add( HeroType.Hunter, 0.75f );
			HPFactors.Add( HeroType.Bard, 0.75f );

			HPTimes = new Dictionary<HeroType, int>();
			HPTimes.Add( HeroType.Sword, 5 );
			HPTimes.Add( HeroType.Knight, 5 );
			HPTimes.Add( HeroType.Crusader, 5 );
			HPTimes.Add( HeroType.Magician, 5 );
			HPTimes.Add( HeroType.Wizard, 5 );
			HPTimes.Add( HeroType.Sage, 5 );
			HPTimes.Add( HeroType.Thief, 5 );
			HPTimes.Add( HeroType.Assassin, 5 );
			HPTimes.Add( HeroType.Rogue, 5 );
			HPTimes.Add( HeroType.Acolyte, 5 );
			HPTimes.Add( HeroType.Priest, 5 );
			HPTimes.Add( HeroType.Monk, 5 );
			HPTimes.Add( HeroType.Archer, 5 );
			HPTimes.Add( HeroType.Hunter, 5 );
			// The only entry that differs from 5.
			HPTimes.Add( HeroType.Bard, 3 );

		}

	}
}
