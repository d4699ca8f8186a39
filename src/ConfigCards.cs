/*
 * Fills a static dictionary of 48 boss cards with ids 1000 to 1047, each keyed by the same value
 * as its Id. The cards come in eight groups of six, one group per boss monster 2002 to 2009. Each
 * group covers the six EquipmentType slots in the same order: Head, Weapon, Wrap, BodyTop,
 * BodyBottom, Shoes. ConfigBoss lists these ids as DropCards, and ConfigBossEx resolves them and
 * sorts them by Rate, so Init must run before those lookups.
 */
using System.Collections.Generic;

namespace Hotfix
{
    public class ConfigCards
    {
		/// <summary>
		/// Null until Init runs. After that it maps card id to Card and is read by
		/// GetSortedRateCards, where an id that is not present throws KeyNotFoundException.
		/// </summary>
		public static Dictionary<int, Card> Cards;

		/// <summary>
		/// Dictionary.Add throws ArgumentException on a repeated key, so each id added here must be
		/// new. The key and the Id field are written separately, and they must be kept equal for
		/// lookups to return the matching card.
		/// </summary>
		public static void Init()
		{
			// Built locally and assigned to Cards only at the end, so a failure part-way through
			// leaves the previous Cards value in place.
			Dictionary<int, Card> cs = new Dictionary<int, Card>();

			// CardKey is m, then the monster id, then a slot suffix (_h, _we, _w, _bt, _bb, _s).
			// Each suffix always pairs with the same EquipmentType, so cards 1000 to 1005 belong
			// to monster 2002, which boss round 2 drops. The Rate values of this group add up to
			// 0.039.
			cs.Add(1000, new Card() { Id = 1000, Name = "老俄头颅卡", Desc = "受到的最终伤害-8%", CardKey = "m2002_h", EquipmentType = EquipmentType.Head, Rate = 0.008f });
			cs.Add(1001, new Card() { Id = 1001, Name = "老俄弯拳卡", Desc = "暴击伤害+5000%", CardKey = "m2002_we", EquipmentType = EquipmentType.Weapon, Rate = 0.007f });
			cs.Add(1002, new Card() { Id = 1002, Name = "老俄领条卡", Desc = "完全闪避+10%", CardKey = "m2002_w", EquipmentType = EquipmentType.Wrap, Rate = 0.009f });
			cs.Add(1003, new Card() { Id = 1003, Name = "老俄胸带卡", Desc = "造成魔法伤害后，接下来5秒内每秒回复造成伤害的10%生命", CardKey = "m2002_bt", EquipmentType = EquipmentType.BodyTop, Rate = 0.003f });
			cs.Add(1004, new Card() { Id = 1004, Name = "老俄臀带卡", Desc = "最终生命值+50%", CardKey = "m2002_bb", EquipmentType = EquipmentType.BodyBottom, Rate = 0.01f });
			cs.Add(1005, new Card() { Id = 1005, Name = "老俄直拳卡", Desc = "造成物理伤害后，接下来5秒内每秒回复造成伤害的10%生命", CardKey = "m2002_s", EquipmentType = EquipmentType.Shoes, Rate = 0.002f });

			// Each later group repeats the pattern with ids six higher and the next monster id.
			// Cards 1006 to 1011 belong to monster 2003, dropped in round 3.
			cs.Add(1006, new Card() { Id = 1006, Name = "法老头颅卡", Desc = "最终魔法攻击+50%", CardKey = "m2003_h", EquipmentType = EquipmentType.Head, Rate = 0.003f });
			cs.Add(1007, new Card() { Id = 1007, Name = "法老鬼杖卡", Desc = "最终物理攻击+50%", CardKey = "m2003_we", EquipmentType = EquipmentType.Weapon, Rate = 0.004f });
			cs.Add(1008, new Card() { Id = 1008, Name = "法老发条卡", Desc = "每隔30秒提高自身气运1000点，持续5秒，不可叠加", CardKey = "m2003_w", EquipmentType = EquipmentType.Wrap, Rate = 0.0001f });
			cs.Add(1009, new Card() { Id = 1009, Name = "法老胸头卡", Desc = "普通攻击必定暴击，不可叠加", CardKey = "m2003_bt", EquipmentType = EquipmentType.BodyTop, Rate = 0.005f });
			cs.Add(1010, new Card() { Id = 1010, Name = "法老正身卡", Desc = "受到暴击伤害时，减少25%的暴击伤害", CardKey = "m2003_bb", EquipmentType = EquipmentType.BodyBottom, Rate = 0.006f });
			cs.Add(1011, new Card() { Id = 1011, Name = "法老手势卡", Desc = "最终物理与魔法防御+500%", CardKey = "m2003_s", EquipmentType = EquipmentType.Shoes, Rate = 0.002f });

			cs.Add(1012, new Card() { Id = 1012, Name = "虎头虎脑卡", Desc = "英雄伤害+15%", CardKey = "m2004_h", EquipmentType = EquipmentType.Head, Rate = 0.003f });
			cs.Add(1013, new Card() { Id = 1013, Name = "虎拳虎掌卡", Desc = "英雄免伤+15%", CardKey = "m2004_we", EquipmentType = EquipmentType.Weapon, Rate = 0.004f });
			cs.Add(1014, new Card() { Id = 1014, Name = "虎嘴虎斗卡", Desc = "最终魔法攻击+10%，最终生命值+20%", CardKey = "m2004_w", EquipmentType = EquipmentType.Wrap, Rate = 0.005f });
			cs.Add(1015, new Card() { Id = 1015, Name = "虎手虎爪卡", Desc = "普通攻击必定命中，不可叠加", CardKey = "m2004_bt", EquipmentType = EquipmentType.BodyTop, Rate = 0.006f });
			cs.Add(1016, new Card() { Id = 1016, Name = "虎臀虎屁卡", Desc = "闪避普通攻击时，最终魔法攻击+20%，持续3秒，不可叠加", CardKey = "m2004_bb", EquipmentType = EquipmentType.BodyBottom, Rate = 0.002f });
			// Rates in this table range from 0.0001f, as on this card, up to 0.01f on card 1004.
			// Because GetSortedRateCards sorts in ascending order, this card comes first in round
			// 4's sorted list.
			cs.Add(1017, new Card() { Id = 1017, Name = "虎臂虎腰卡", Desc = "忽略对方70%的魔法防御，不可叠加", CardKey = "m2004_s", EquipmentType = EquipmentType.Shoes, Rate = 0.0001f });

			cs.Add(1018, new Card() { Id = 1018, Name = "蜂蜂头卡", Desc = "闪避普通攻击时，最终物理攻击+20%，持续3秒，不可叠加", CardKey = "m2005_h", EquipmentType = EquipmentType.Head, Rate = 0.004f });
			cs.Add(1019, new Card() { Id = 1019, Name = "蜂蜂拳卡", Desc = "最终魔法攻击+35%，最终生命值+15%", CardKey = "m2005_we", EquipmentType = EquipmentType.Weapon, Rate = 0.003f });
			cs.Add(1020, new Card() { Id = 1020, Name = "蜂蜂领卡", Desc = "暴击伤害+3000%，最终生命值+15%", CardKey = "m2005_w", EquipmentType = EquipmentType.Wrap, Rate = 0.005f });
			cs.Add(1021, new Card() { Id = 1021, Name = "蜂蜂臂卡", Desc = "最终魔法攻击+100%", CardKey = "m2005_bt", EquipmentType = EquipmentType.BodyTop, Rate = 0.0002f });
			cs.Add(1022, new Card() { Id = 1022, Name = "蜂蜂腰卡", Desc = "最终物理攻击+100%", CardKey = "m2005_bb", EquipmentType = EquipmentType.BodyBottom, Rate = 0.0001f });
			cs.Add(1023, new Card() { Id = 1023, Name = "蜂蜂腿卡", Desc = "忽略对方70%的物理防御，不可叠加", CardKey = "m2005_s", EquipmentType = EquipmentType.Shoes, Rate = 0.0003f });

			cs.Add(1024, new Card() { Id = 1024, Name = "老酋长头冠卡", Desc = "受到的最终伤害-4%，最终生命值+8%", CardKey = "m2006_h", EquipmentType = EquipmentType.Head, Rate = 0.006f });
			cs.Add(1025, new Card() { Id = 1025, Name = "老酋长利刃卡", Desc = "英雄伤害+8%，最终生命值+10%", CardKey = "m2006_we", EquipmentType = EquipmentType.Weapon, Rate = 0.004f });
			cs.Add(1026, new Card() { Id = 1026, Name = "老酋长肩甲卡", Desc = "最终物理攻击+20%，最终魔法攻击+20%", CardKey = "m2006_w", EquipmentType = EquipmentType.Wrap, Rate = 0.003f });
			cs.Add(1027, new Card() { Id = 1027, Name = "老酋长正胸卡", Desc = "暴击伤害+3000%，最终生命值+15%", CardKey = "m2006_bt", EquipmentType = EquipmentType.BodyTop, Rate = 0.005f });
			cs.Add(1028, new Card() { Id = 1028, Name = "老酋长挂坠卡", Desc = "英雄伤害+30%", CardKey = "m2006_bb", EquipmentType = EquipmentType.BodyBottom, Rate = 0.0001f });
			cs.Add(1029, new Card() { Id = 1029, Name = "老酋长护膝卡", Desc = "暴击伤害+10000%", CardKey = "m2006_s", EquipmentType = EquipmentType.Shoes, Rate = 0.0002f });

			cs.Add(1030, new Card() { Id = 1030, Name = "小爱帽帽卡", Desc = "基础属性点每4点气运L增加1点强壮S加成，不可叠加", CardKey = "m2007_h", EquipmentType = EquipmentType.Head, Rate = 0.003f });
			cs.Add(1031, new Card() { Id = 1031, Name = "小爱拳拳卡", Desc = "基础属性点每6点灵活A增加1点智慧I加成，不可叠加", CardKey = "m2007_we", EquipmentType = EquipmentType.Weapon, Rate = 0.004f });
			cs.Add(1032, new Card() { Id = 1032, Name = "小爱围围卡", Desc = "基础属性点每1点灵活A增加1点体力V加成，不可叠加", CardKey = "m2007_w", EquipmentType = EquipmentType.Wrap, Rate = 0.008f });
			cs.Add(1033, new Card() { Id = 1033, Name = "小爱脸脸卡", Desc = "基础属性点每3点体力V增加1点强壮S加成，不可叠加", CardKey = "m2007_bt", EquipmentType = EquipmentType.BodyTop, Rate = 0.007f });
			cs.Add(1034, new Card() { Id = 1034, Name = "小爱领领卡", Desc = "基础属性点每6点体力V增加1点智慧I加成，不可叠加", CardKey = "m2007_bb", EquipmentType = EquipmentType.BodyBottom, Rate = 0.002f });
			cs.Add(1035, new Card() { Id = 1035, Name = "小爱披披卡", Desc = "基础属性点每2点气运L增加1点体力V加成，不可叠加", CardKey = "m2007_s", EquipmentType = EquipmentType.Shoes, Rate = 0.006f });

			cs.Add(1036, new Card() { Id = 1036, Name = "黄小强头卡", Desc = "最终魔法攻击+70%，英雄伤害+10%", CardKey = "m2008_h", EquipmentType = EquipmentType.Head, Rate = 0.0002f });
			cs.Add(1037, new Card() { Id = 1037, Name = "黄小强爪卡", Desc = "最终物理攻击+70%，英雄伤害+10%", CardKey = "m2008_we", EquipmentType = EquipmentType.Weapon, Rate = 0.0003f });
			cs.Add(1038, new Card() { Id = 1038, Name = "黄小强刺卡", Desc = "暴击造成的伤害翻倍，不可叠加", CardKey = "m2008_w", EquipmentType = EquipmentType.Wrap, Rate = 0.0001f });
			cs.Add(1039, new Card() { Id = 1039, Name = "黄小强翼卡", Desc = "最终生命值+70%，英雄伤害+10%", CardKey = "m2008_bt", EquipmentType = EquipmentType.BodyTop, Rate = 0.0004f });
			cs.Add(1040, new Card() { Id = 1040, Name = "黄小强肩卡", Desc = "暴击伤害+5000%，最终生命+10%", CardKey = "m2008_bb", EquipmentType = EquipmentType.BodyBottom, Rate = 0.004f });
			cs.Add(1041, new Card() { Id = 1041, Name = "黄小强腿卡", Desc = "英雄免伤+10%，最终生命+10%", CardKey = "m2008_s", EquipmentType = EquipmentType.Shoes, Rate = 0.005f });

			cs.Add(1042, new Card() { Id = 1042, Name = "黑领头卡", Desc = "最终物理攻击+40%，英雄伤害+8%", CardKey = "m2009_h", EquipmentType = EquipmentType.Head, Rate = 0.004f });
			cs.Add(1043, new Card() { Id = 1043, Name = "黑领韧卡", Desc = "最终魔法攻击+40%，英雄伤害+8%", CardKey = "m2009_we", EquipmentType = EquipmentType.Weapon, Rate = 0.003f });
			cs.Add(1044, new Card() { Id = 1044, Name = "黑领披风卡", Desc = "基础体力V小于50时，增加25点强壮S与智慧I；基础气运L小于50时，增加100点体力V与敏锐D，不可叠加", CardKey = "m2009_w", EquipmentType = EquipmentType.Wrap, Rate = 0.0003f });
			cs.Add(1045, new Card() { Id = 1045, Name = "黑领衣卡", Desc = "最终物理攻击+50%，最终魔法攻击+50%", CardKey = "m2009_bt", EquipmentType = EquipmentType.BodyTop, Rate = 0.0001f });
			cs.Add(1046, new Card() { Id = 1046, Name = "黑领挂卡", Desc = "最终生命值+100%", CardKey = "m2009_bb", EquipmentType = EquipmentType.BodyBottom, Rate = 0.0002f });
			cs.Add(1047, new Card() { Id = 1047, Name = "黑领足卡", Desc = "忽略对方30%的魔法防御，不可叠加", CardKey = "m2009_s", EquipmentType = EquipmentType.Shoes, Rate = 0.002f });

			// Published in one assignment after all 48 entries are added.
			Cards = cs;
		}

        /// <summary>
        /// Plain data record for one card. All fields are public and are set by object initializers
        /// in Init.
        /// </summary>
        public class Card
        {
			/// <summary>
			/// Matches the dictionary key it is stored under.
			/// </summary>
			public int Id;
			public string Name;
			/// <summary>
			/// Display text only. Nothing in ConfigCards reads Name or Desc to apply an effect.
			/// </summary>
			public string Desc;

			/// <summary>
			/// The slot the card belongs to. Within each group of six, every slot appears exactly
			/// once.
			/// </summary>
			public EquipmentType EquipmentType;
            /// <summary>
            /// Encodes the monster id and the slot, for example m2003_we for the Weapon card of
            /// monster 2003.
            /// </summary>
            public string CardKey;

			/// <summary>
			/// A float fraction per card, from 0.0001f to 0.01f in this table. GetSortedRateCards
			/// orders by it smallest first, comparing with &lt; and &gt;, so equal rates count as
			/// ties.
			/// </summary>
			public float Rate;
        }
	}
}
