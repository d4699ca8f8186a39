/*
 * Plain data for one equipment definition: its identity, type, quality, icon key and base value
 * types, plus a nested record of minimum values.
 */
namespace Hotfix
{
	public class Equipment
	{
		public int Id;
		public string Name;
		public EquipmentType Type;
		public EquipmentQuality Quality;
		public string IconKey;

		public EquipmentValueType[] BaseValueTypes;

		public string[] Related;
		public bool AddedDepend;

		public class AddedBase
		{
			public EquipmentValueType BaseType;
			public int Min;
			public int MinAddStep;
		}
	}
}
