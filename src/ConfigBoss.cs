/*
 * Builds the ordered list of ten boss rounds. Each round places one monster at Pos 3 on MapId 100,
 * adds HP to it, and lists the item and card ids it can drop. Rounds are stored in Id order, so
 * Rounds[i] has Id i + 1. Each round reads ConfigsMonster.Monsters while it is built, so the
 * monster table must be filled before this Init runs. ConfigCards must also hold every DropCards
 * id before a round is passed to GetSortedRateCards.
 */
using System.Collections.Generic;

namespace Hotfix
{
	public static class ConfigBoss
	{
		public static List<ConfigFBExp.Round> Rounds;

		/// <summary>
		/// Round n uses monster 2000 + n. From round 2 on, its six DropCards ids start at 1000 + 6
		/// × (n − 2) and match the cards whose CardKey starts with that monster id. For example,
		/// round 3 uses monster 2003 and cards 1006 to 1011, keyed m2003_*. DropItems holds eight
		/// ids per round: 101–108 for round 1, 111–118 for round 2, and so on.
		/// </summary>
		public static void Init()
		{
			List<ConfigFBExp.Round> rs = new List<ConfigFBExp.Round>();

			// Round 1 sets DropItems but not DropCards, so its DropCards keeps whatever default
			// Round gives that field.
			rs.Add(new ConfigFBExp.Round()
			{
				Id = 1,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2001], HpAdded = 10000000},
				},
				DropItems = new List<int>() { 101, 102, 103, 104, 105, 106, 107, 108 },
			});

			rs.Add(new ConfigFBExp.Round()
			{
				Id = 2,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2002], HpAdded = 500000000},
				},
				DropItems = new List<int>() { 111, 112, 113, 114, 115, 116, 117, 118 },
				DropCards = new List<int>() { 1000, 1001, 1002, 1003, 1004, 1005 },
			});

			rs.Add(new ConfigFBExp.Round()
			{
				Id = 3,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2003], HpAdded = 700000000},
				},
				DropItems = new List<int>() { 121, 122, 123, 124, 125, 126, 127, 128 },
				DropCards = new List<int>() { 1006, 1007, 1008, 1009, 1010, 1011 },
			});

			rs.Add(new ConfigFBExp.Round()
			{
				Id = 4,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2004], HpAdded = 800000000},
				},
				DropItems = new List<int>() { 131, 132, 133, 134, 135, 136, 137, 138 },
				DropCards = new List<int>() { 1012, 1013, 1014, 1015, 1016, 1017 },
			});

			rs.Add(new ConfigFBExp.Round()
			{
				Id = 5,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2005], HpAdded = 900000000},
				},
				DropItems = new List<int>() { 141, 142, 143, 144, 145, 146, 147, 148 },
				DropCards = new List<int>() { 1018, 1019, 1020, 1021, 1022, 1023 },
			});

			rs.Add(new ConfigFBExp.Round()
			{
				Id = 6,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2006], HpAdded = 1000000000},
				},
				DropItems = new List<int>() { 151, 152, 153, 154, 155, 156, 157, 158 },
				DropCards = new List<int>() { 1024, 1025, 1026, 1027, 1028, 1029 },
			});

			rs.Add(new ConfigFBExp.Round()
			{
				Id = 7,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2007], HpAdded = 1200000000},
				},
				DropItems = new List<int>() { 161, 162, 163, 164, 165, 166, 167, 168 },
				DropCards = new List<int>() { 1030, 1031, 1032, 1033, 1034, 1035 },
			});

			// HpAdded rises with each round. 2300000000 is above int.MaxValue, so HpAdded must be
			// a wider numeric type.
			rs.Add(new ConfigFBExp.Round()
			{
				Id = 8,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2008], HpAdded = 2300000000},
				},
				DropItems = new List<int>() { 171, 172, 173, 174, 175, 176, 177, 178 },
				DropCards = new List<int>() { 1036, 1037, 1038, 1039, 1040, 1041 },
			});

			rs.Add(new ConfigFBExp.Round()
			{
				Id = 9,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2009], HpAdded = 922337203685477580},
				},
				DropItems = new List<int>() { 181, 182, 183, 184, 185, 186, 187, 188 },
				DropCards = new List<int>() { 1042, 1043, 1044, 1045, 1046, 1047 },
			});

			// The last round sets neither DropItems nor DropCards, and it uses the same HpAdded
			// value as round 9.
			rs.Add(new ConfigFBExp.Round()
			{
				Id = 10,
				MapId = 100,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() { Pos = 3, Monster = ConfigsMonster.Monsters[2010], HpAdded = 922337203685477580},
				},
			});

			// Rounds is assigned only after all ten rounds are built, so it never holds a partial
			// list.
			Rounds = rs;
		}
	}
}
