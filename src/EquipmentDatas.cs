/*
 * Extension methods that map an equipment's quality to fixed sale, generation and wash prices, and
 * that load its icon sprite through IconsHelper.
 */
namespace Hotfix
{
	public static class EquipmentEx
	{
		public static int GetSalePrice( this Equipment self )
		{
			switch( self.Quality )
			{
				case EquipmentQuality.L1: return 10;
				case EquipmentQuality.L2: return 20;
				case EquipmentQuality.L3: return 30;
				case EquipmentQuality.L4: return 50;
				case EquipmentQuality.L10: return 10000;
				// Qualities other than L1 to L4 and L10 sell for only 1.
				default: return 1;
			}
		}

		public static int GetGenPrice( this Equipment self )
		{
			switch( self.Quality )
			{
				case EquipmentQuality.L1: return 10;
				case EquipmentQuality.L2: return 50;
				case EquipmentQuality.L3: return 200;
				case EquipmentQuality.L4: return 1000;
				case EquipmentQuality.L10: return 5000;
				// Unmatched qualities cost the same 5000 as L10 to generate.
				default: return 5000;
			}
		}

		public static int GetWashPrice( this Equipment self )
		{
			switch( self.Quality )
			{
				case EquipmentQuality.L1: return 50;
				case EquipmentQuality.L2: return 100;
				case EquipmentQuality.L3: return 300;
				case EquipmentQuality.L4: return 800;
				case EquipmentQuality.L10: return 2000;
				// Unmatched qualities cost the same 2000 as L10 to wash.
				default: return 2000;
			}
		}
	}

	public static class ConfigEquipmentExtension
	{
		public static UnityEngine.Sprite LoadEquipIcon( this Equipment self )
		{
			// The icon key is passed through unchanged, so a null IconKey reaches GetEquipIcon as
			// null.
			return IconsHelper.GetEquipIcon( self.IconKey as string );
		}
	}
}
