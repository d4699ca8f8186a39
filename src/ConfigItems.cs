/*
 * Builds the item table keyed by base id. Id 10 is written out with its own text and icon key. Ids
 * 1000 through 1047 mirror the entries of ConfigCards.Cards, copying each card's Name, Desc and
 * CardKey, with CardKey used as the icon key. Init therefore needs the card table already
 * populated with all 48 of those keys; otherwise the indexer throws KeyNotFoundException and Init
 * stops partway, leaving Items holding only the entries added before the failure. Each call builds
 * a new dictionary.
 */
using System.Collections.Generic;

namespace Hotfix
{
	public class ConfigItems
	{
		/// <summary>
		/// Null until Init runs, so any lookup before then throws NullReferenceException.
		/// </summary>
		public static Dictionary<int, Item> Items;

		public static void Init()
		{
			Items = new Dictionary<int, Item>();
			// This is the only entry not taken from the card table; its name, description and icon
			// key are literals.
			Items.Add( 10, new Item { BaseId = 10, Name = "BOSS入场券", Desc = "挑战BOSS时使用", IconKey = "item10020_s", } );

			// The card's strings are read once, here. If a card field is reassigned later, this
			// item keeps the value it had when Init ran. The dictionary key and BaseId are written
			// separately and must match. Repeating a key makes Add throw ArgumentException.
			Items.Add( 1000, new Item { BaseId = 1000, Name = Cards[ 1000 ].Name, Desc = Cards[ 1000 ].Desc, IconKey = Cards[ 1000 ].CardKey, } );
			Items.Add( 1001, new Item { BaseId = 1001, Name = Cards[ 1001 ].Name, Desc = Cards[ 1001 ].Desc, IconKey = Cards[ 1001 ].CardKey, } );
			Items.Add( 1002, new Item { BaseId = 1002, Name = Cards[ 1002 ].Name, Desc = Cards[ 1002 ].Desc, IconKey = Cards[ 1002 ].CardKey, } );
			Items.Add( 1003, new Item { BaseId = 1003, Name = Cards[ 1003 ].Name, Desc = Cards[ 1003 ].Desc, IconKey = Cards[ 1003 ].CardKey, } );
			Items.Add( 1004, new Item { BaseId = 1004, Name = Cards[ 1004 ].Name, Desc = Cards[ 1004 ].Desc, IconKey = Cards[ 1004 ].CardKey, } );
			Items.Add( 1005, new Item { BaseId = 1005, Name = Cards[ 1005 ].Name, Desc = Cards[ 1005 ].Desc, IconKey = Cards[ 1005 ].CardKey, } );
			Items.Add( 1006, new Item { BaseId = 1006, Name = Cards[ 1006 ].Name, Desc = Cards[ 1006 ].Desc, IconKey = Cards[ 1006 ].CardKey, } );
			Items.Add( 1007, new Item { BaseId = 1007, Name = Cards[ 1007 ].Name, Desc = Cards[ 1007 ].Desc, IconKey = Cards[ 1007 ].CardKey, } );
			Items.Add( 1008, new Item { BaseId = 1008, Name = Cards[ 1008 ].Name, Desc = Cards[ 1008 ].Desc, IconKey = Cards[ 1008 ].CardKey, } );
			Items.Add( 1009, new Item { BaseId = 1009, Name = Cards[ 1009 ].Name, Desc = Cards[ 1009 ].Desc, IconKey = Cards[ 1009 ].CardKey, } );
			Items.Add( 1010, new Item { BaseId = 1010, Name = Cards[ 1010 ].Name, Desc = Cards[ 1010 ].Desc, IconKey = Cards[ 1010 ].CardKey, } );
			Items.Add( 1011, new Item { BaseId = 1011, Name = Cards[ 1011 ].Name, Desc = Cards[ 1011 ].Desc, IconKey = Cards[ 1011 ].CardKey, } );
			Items.Add( 1012, new Item { BaseId = 1012, Name = Cards[ 1012 ].Name, Desc = Cards[ 1012 ].Desc, IconKey = Cards[ 1012 ].CardKey, } );
			Items.Add( 1013, new Item { BaseId = 1013, Name = Cards[ 1013 ].Name, Desc = Cards[ 1013 ].Desc, IconKey = Cards[ 1013 ].CardKey, } );
			Items.Add( 1014, new Item { BaseId = 1014, Name = Cards[ 1014 ].Name, Desc = Cards[ 1014 ].Desc, IconKey = Cards[ 1014 ].CardKey, } );
			Items.Add( 1015, new Item { BaseId = 1015, Name = Cards[ 1015 ].Name, Desc = Cards[ 1015 ].Desc, IconKey = Cards[ 1015 ].CardKey, } );
			Items.Add( 1016, new Item { BaseId = 1016, Name = Cards[ 1016 ].Name, Desc = Cards[ 1016 ].Desc, IconKey = Cards[ 1016 ].CardKey, } );
			Items.Add( 1017, new Item { BaseId = 1017, Name = Cards[ 1017 ].Name, Desc = Cards[ 1017 ].Desc, IconKey = Cards[ 1017 ].CardKey, } );
			Items.Add( 1018, new Item { BaseId = 1018, Name = Cards[ 1018 ].Name, Desc = Cards[ 1018 ].Desc, IconKey = Cards[ 1018 ].CardKey, } );
			Items.Add( 1019, new Item { BaseId = 1019, Name = Cards[ 1019 ].Name, Desc = Cards[ 1019 ].Desc, IconKey = Cards[ 1019 ].CardKey, } );
			Items.Add( 1020, new Item { BaseId = 1020, Name = Cards[ 1020 ].Name, Desc = Cards[ 1020 ].Desc, IconKey = Cards[ 1020 ].CardKey, } );
			Items.Add( 1021, new Item { BaseId = 1021, Name = Cards[ 1021 ].Name, Desc = Cards[ 1021 ].Desc, IconKey = Cards[ 1021 ].CardKey, } );
			Items.Add( 1022, new Item { BaseId = 1022, Name = Cards[ 1022 ].Name, Desc = Cards[ 1022 ].Desc, IconKey = Cards[ 1022 ].CardKey, } );
			Items.Add( 1023, new Item { BaseId = 1023, Name = Cards[ 1023 ].Name, Desc = Cards[ 1023 ].Desc, IconKey = Cards[ 1023 ].CardKey, } );
			Items.Add( 1024, new Item { BaseId = 1024, Name = Cards[ 1024 ].Name, Desc = Cards[ 1024 ].Desc, IconKey = Cards[ 1024 ].CardKey, } );
			Items.Add( 1025, new Item { BaseId = 1025, Name = Cards[ 1025 ].Name, Desc = Cards[ 1025 ].Desc, IconKey = Cards[ 1025 ].CardKey, } );
			Items.Add( 1026, new Item { BaseId = 1026, Name = Cards[ 1026 ].Name, Desc = Cards[ 1026 ].Desc, IconKey = Cards[ 1026 ].CardKey, } );
			Items.Add( 1027, new Item { BaseId = 1027, Name = Cards[ 1027 ].Name, Desc = Cards[ 1027 ].Desc, IconKey = Cards[ 1027 ].CardKey, } );
			Items.Add( 1028, new Item { BaseId = 1028, Name = Cards[ 1028 ].Name, Desc = Cards[ 1028 ].Desc, IconKey = Cards[ 1028 ].CardKey, } );
			Items.Add( 1029, new Item { BaseId = 1029, Name = Cards[ 1029 ].Name, Desc = Cards[ 1029 ].Desc, IconKey = Cards[ 1029 ].CardKey, } );
			Items.Add( 1030, new Item { BaseId = 1030, Name = Cards[ 1030 ].Name, Desc = Cards[ 1030 ].Desc, IconKey = Cards[ 1030 ].CardKey, } );
			Items.Add( 1031, new Item { BaseId = 1031, Name = Cards[ 1031 ].Name, Desc = Cards[ 1031 ].Desc, IconKey = Cards[ 1031 ].CardKey, } );
			Items.Add( 1032, new Item { BaseId = 1032, Name = Cards[ 1032 ].Name, Desc = Cards[ 1032 ].Desc, IconKey = Cards[ 1032 ].CardKey, } );
			Items.Add( 1033, new Item { BaseId = 1033, Name = Cards[ 1033 ].Name, Desc = Cards[ 1033 ].Desc, IconKey = Cards[ 1033 ].CardKey, } );
			Items.Add( 1034, new Item { BaseId = 1034, Name = Cards[ 1034 ].Name, Desc = Cards[ 1034 ].Desc, IconKey = Cards[ 1034 ].CardKey, } );
			Items.Add( 1035, new Item { BaseId = 1035, Name = Cards[ 1035 ].Name, Desc = Cards[ 1035 ].Desc, IconKey = Cards[ 1035 ].CardKey, } );
			Items.Add( 1036, new Item { BaseId = 1036, Name = Cards[ 1036 ].Name, Desc = Cards[ 1036 ].Desc, IconKey = Cards[ 1036 ].CardKey, } );
			Items.Add( 1037, new Item { BaseId = 1037, Name = Cards[ 1037 ].Name, Desc = Cards[ 1037 ].Desc, IconKey = Cards[ 1037 ].CardKey, } );
			Items.Add( 1038, new Item { BaseId = 1038, Name = Cards[ 1038 ].Name, Desc = Cards[ 1038 ].Desc, IconKey = Cards[ 1038 ].CardKey, } );
			Items.Add( 1039, new Item { BaseId = 1039, Name = Cards[ 1039 ].Name, Desc = Cards[ 1039 ].Desc, IconKey = Cards[ 1039 ].CardKey, } );
			Items.Add( 1040, new Item { BaseId = 1040, Name = Cards[ 1040 ].Name, Desc = Cards[ 1040 ].Desc, IconKey = Cards[ 1040 ].CardKey, } );
			Items.Add( 1041, new Item { BaseId = 1041, Name = Cards[ 1041 ].Name, Desc = Cards[ 1041 ].Desc, IconKey = Cards[ 1041 ].CardKey, } );
			Items.Add( 1042, new Item { BaseId = 1042, Name = Cards[ 1042 ].Name, Desc = Cards[ 1042 ].Desc, IconKey = Cards[ 1042 ].CardKey, } );
			Items.Add( 1043, new Item { BaseId = 1043, Name = Cards[ 1043 ].Name, Desc = Cards[ 1043 ].Desc, IconKey = Cards[ 1043 ].CardKey, } );
			Items.Add( 1044, new Item { BaseId = 1044, Name = Cards[ 1044 ].Name, Desc = Cards[ 1044 ].Desc, IconKey = Cards[ 1044 ].CardKey, } );
			Items.Add( 1045, new Item { BaseId = 1045, Name = Cards[ 1045 ].Name, Desc = Cards[ 1045 ].Desc, IconKey = Cards[ 1045 ].CardKey, } );
			Items.Add( 1046, new Item { BaseId = 1046, Name = Cards[ 1046 ].Name, Desc = Cards[ 1046 ].Desc, IconKey = Cards[ 1046 ].CardKey, } );
			// The last mirrored card. A card added to ConfigCards is not turned into an item
			// unless a matching line is added here.
			Items.Add( 1047, new Item { BaseId = 1047, Name = Cards[ 1047 ].Name, Desc = Cards[ 1047 ].Desc, IconKey = Cards[ 1047 ].CardKey, } );

		}

		/// <summary>
		/// Reads ConfigCards.Cards on every use, so Init sees whatever table is current when it
		/// runs.
		/// </summary>
		private static Dictionary<int, ConfigCards.Card> Cards => ConfigCards.Cards;
	}

	/// <summary>
	/// Display data only: an id plus the name, description and icon key to show for it.
	/// </summary>
	public class Item
	{
		/// <summary>
		/// Equal to the dictionary key for every entry Init creates.
		/// </summary>
		public int BaseId;
		public string Name;
		public string Desc;
		/// <summary>
		/// Either a literal, for id 10, or the CardKey of the mirrored card.
		/// </summary>
		public string IconKey;
	}
}
