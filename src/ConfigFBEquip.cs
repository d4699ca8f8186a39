/*
 * Builds a fixed list of four rounds on map 2, reusing the round and unit model types declared on
 * ConfigFBExp. Each round places monster units by position, and each unit's monster is looked up
 * by key in ConfigsMonster.Monsters. That table must already be filled when Init runs, because
 * this method does not call ConfigsMonster.Init itself. No round grants experience. Unit count
 * grows 1, 2, 4, 6 and added HP grows 0, 40000, 80000, 150000.
 */
using System.Collections.Generic;

namespace Hotfix
{
	public static class ConfigFBEquip
	{
		/// <summary>
		/// Null until Init runs. Each call to Init replaces it with a new list, so references held
		/// to the old list keep the old rounds.
		/// </summary>
		public static List<ConfigFBExp.Round> Rounds;

		public static void Init()
		{
			Rounds = new List<ConfigFBExp.Round>();
			// Round 1 sets no HpAdded, so its single unit keeps the long default of 0.
			Rounds.Add( new ConfigFBExp.Round()
			{
				Id = 1,
				MapId = 2,
				Exp = 0,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit()
					{
						// A missing key in ConfigsMonster.Monsters throws at this point and stops
						// Init partway, leaving Rounds holding only the rounds added so far.
						Pos = 3,
						Monster = ConfigsMonster.Monsters[21],
					}
				},
			} );
			Rounds.Add( new ConfigFBExp.Round()
			{
				Id = 2,
				MapId = 2,
				Exp = 0,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit() {
						Pos = 3,
						Monster = ConfigsMonster.Monsters[22],
						HpAdded = 40000,
					},
					new ConfigFBExp.MonsterUnit() {
						Pos = 2,
						Monster = ConfigsMonster.Monsters[23],
						HpAdded = 40000,
					},
				},
			} );
			Rounds.Add( new ConfigFBExp.Round()
			{
				Id = 3,
				MapId = 2,
				Exp = 0,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit()
					{
						// Round 3 uses key 28 twice, at positions 3 and 5, each as its own
						// MonsterUnit with the same 80000 bonus.
						Pos = 3,
						Monster = ConfigsMonster.Monsters[28],
						HpAdded = 80000,
					},
					new ConfigFBExp.MonsterUnit()
					{
						Pos = 2,
						Monster = ConfigsMonster.Monsters[26],
						HpAdded = 80000,
					},
					new ConfigFBExp.MonsterUnit()
					{
						Pos = 5,
						Monster = ConfigsMonster.Monsters[28],
						HpAdded = 80000,
					},
					new ConfigFBExp.MonsterUnit()
					{
						Pos = 4,
						Monster = ConfigsMonster.Monsters[31],
						HpAdded = 80000,
					},
				},
			} );
			Rounds.Add( new ConfigFBExp.Round()
			{
				Id = 4,
				MapId = 2,
				Exp = 0,
				Units = new List<ConfigFBExp.MonsterUnit>()
				{
					new ConfigFBExp.MonsterUnit()
					{
						// Round 4 fills all six positions 0 through 5. Keys 38 and 35 each appear
						// twice, and every unit gets 150000 added HP.
						Pos = 0,
						Monster = ConfigsMonster.Monsters[38],
						HpAdded = 150000,
					},
					new ConfigFBExp.MonsterUnit()
					{
						Pos = 1,
						Monster = ConfigsMonster.Monsters[35],
						HpAdded = 150000,
					},
					new ConfigFBExp.MonsterUnit()
					{
						Pos = 3,
						Monster = ConfigsMonster.Monsters[34],
						HpAdded = 150000,
					},
					new ConfigFBExp.MonsterUnit()
					{
						Pos = 2,
						Monster = ConfigsMonster.Monsters[33],
						HpAdded = 150000,
					},
					new ConfigFBExp.MonsterUnit()
					{
						Pos = 5,
						Monster = ConfigsMonster.Monsters[35],
						HpAdded = 150000,
					},
					new ConfigFBExp.MonsterUnit()
					{
						Pos = 4,
						Monster = ConfigsMonster.Monsters[38],
						HpAdded = 150000,
					},
				},
			} );
		}

	}
}
