/*
 * Declares the round model (a round, a positioned monster unit and a monster's stats) and fills a
 * sixteen-round table on map 1. Init first calls ConfigsMonster.Init, then builds round N with
 * monster key N, Exp N and one unit at position 3. The HpAdded values are written as 50 times a
 * rising multiplier; for example, round 16 gets 50 * 300 = 15000. The two extension methods at the
 * end read per-type HP values from ConfigHero, keyed by the monster's HeroType.
 */
using System.Collections.Generic;

namespace Hotfix
{
	public static class ConfigFBExp
	{
		/// <summary>
		/// Null until Init runs; every call replaces it with a new list.
		/// </summary>
		public static List<Round> Rounds;

		public static void Init()
		{
			// This must come before the Monsters lookups below. ConfigFBEquip.Init also indexes
			// that table but does not fill it, so it relies on the table having been filled
			// beforehand, for instance by a call to this method.
			ConfigsMonster.Init();

			Rounds = new List<Round>();
			// Round 1 sets no HpAdded, so its unit keeps 0.
			Rounds.Add( new Round()
			{
				Id = 1,
				MapId = 1,
				Exp = 1,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[1],
					}
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 2,
				MapId = 1,
				Exp = 2,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit() {
						// Round 2 bonus: 50 * 1 = 50.
						Pos = 3,
						Monster = ConfigsMonster.Monsters[2],
						HpAdded = 50 * 1,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 3,
				MapId = 1,
				Exp = 3,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[3],
						HpAdded = 50 * 10,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 4,
				MapId = 1,
				Exp = 4,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[4],
						HpAdded = 50 * 20,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 5,
				MapId = 1,
				Exp = 5,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[5],
						HpAdded = 50 * 30,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 6,
				MapId = 1,
				Exp = 6,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[6],
						HpAdded = 50 * 42,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 7,
				MapId = 1,
				Exp = 7,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[7],
						HpAdded = 50 * 56,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 8,
				MapId = 1,
				Exp = 8,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[8],
						HpAdded = 50 * 72,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 9,
				MapId = 1,
				Exp = 9,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[9],
						HpAdded = 50 * 92,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 10,
				MapId = 1,
				Exp = 10,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[10],
						HpAdded = 50 * 112,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 11,
				MapId = 1,
				Exp = 11,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[11],
						HpAdded = 50 * 136,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 12,
				MapId = 1,
				Exp = 12,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[12],
						HpAdded = 50 * 160,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 13,
				MapId = 1,
				Exp = 13,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[13],
						HpAdded = 50 * 188,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 14,
				MapId = 1,
				Exp = 14,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[14],
						HpAdded = 50 * 216,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 15,
				MapId = 1,
				Exp = 15,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[15],
						HpAdded = 50 * 250,
					},
				},
			} );
			Rounds.Add( new Round()
			{
				Id = 16,
				MapId = 1,
				Exp = 16,
				Units = new List<MonsterUnit>()
				{
					new MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[16],
						HpAdded = 50 * 300,
					},
				},
			} );
		}

		#region Model
		/// <summary>
		/// One wave: the map it plays on, its units, and the experience it awards.
		/// </summary>
		public class Round
		{
			public int Id;
			public int MapId;
			public List<MonsterUnit> Units;
			public int Exp;
			/// <summary>
			/// Neither Init in these files sets DropItems or DropCards, so both stay null for every
			/// round built here.
			/// </summary>
			public List<int> DropItems;
			public List<int> DropCards;
		}

		public class MonsterUnit
		{
			/// <summary>
			/// Slot index on the field; the rounds built here use values 0 through 5.
			/// </summary>
			public int Pos;
			public Monster Monster;
			/// <summary>
			/// A long, so sums such as 150000 fit. It stays 0 when a round leaves it out.
			/// </summary>
			public long HpAdded;
		}

		/// <summary>
		/// Stat block looked up through ConfigsMonster.Monsters; its HeroType selects the rows of
		/// ConfigHero's HP tables.
		/// </summary>
		public class Monster
		{
			public int Id;
			public HeroQuality Quality;
			public HeroType HeroType;

			public int Str;
			public int Agi;
			public int Vit;
			public int Int;
			public int Dex;
			public int Luk;

			public int Level;

			/// <summary>
			/// Both lists start empty for each new instance, so they are non-null even when the
			/// configuration adds nothing to them.
			/// </summary>
			public List<Hotfix.Dto.RoundUnitSkill> OwnSkills = new List<Hotfix.Dto.RoundUnitSkill>();
			public List<int> SkillQueue = new List<int>();

			public int HeroDmg;
			public int HeroReduce;
		}
		#endregion

		/// <summary>
		/// First use of ConfigHero runs its static constructor, so the table is filled here. The
		/// dictionary indexer throws KeyNotFoundException for any HeroType missing from HPFactors,
		/// such as Unknown.
		/// </summary>
		public static float GetHPFactor( this Monster self )
		{
			return ConfigHero.HPFactors[ self.HeroType ];
		}

		/// <summary>
		/// Returns 5 for every listed type except Bard, which returns 3. It throws the same way as
		/// GetHPFactor for unlisted types.
		/// </summary>
		public static int GetHPTimes( this Monster self )
		{
			return ConfigHero.HPTimes[ self.HeroType ];
		}
	}
}
