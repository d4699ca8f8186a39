/*
 * Builds two static lookup tables for equipment. The first gives a Min and MinAddStep pair for
 * each quality and value type. The second maps integer ids to equipment entries carrying a name,
 * quality, slot type and icon key, plus either two base value types or the AddedDepend flag. Init
 * fills both by assigning newly built dictionaries to the static fields, so it has to run before
 * anything reads them. GetAddBase then reads the first table with two nested lookups and returns
 * null when either key is absent. Both tables hand out shared object references, so a change made
 * through a returned entry is seen by every later reader.
 */
using System.Collections.Generic;

namespace Hotfix
{
    /// <summary>
    /// Holds only static state, so it works as one process-wide registry with no instance to
    /// construct. Nothing guards the fields, so readers see null until Init has assigned them. Each
    /// field becomes visible as soon as its own assignment inside Init completes. AddBases is
    /// assigned before Equipments, so anything reading in between sees the new AddBases next to the
    /// old Equipments. That old Equipments is null on the first call.
    /// </summary>
    public static class ConfigEquipment
    {
        /// <summary>
        /// Keyed by the same integer as each entry's Id. In the table Init builds, ids come in
        /// blocks of eight: 1–8, 11–18, 21–28 and 31–38, then nine blocks from 101 to 188 starting
        /// every ten. Every block runs Weapon, BodyTop, BodyBottom, Wrap, Head, Shoes, Ring1,
        /// Ring2, so the ones digit 1–8 matches that slot order; for example, 145 is a Head. Ids in
        /// the gaps, such as 9, 10 or 100, are not keys, so the indexer throws KeyNotFoundException
        /// for them while TryGetValue just returns false.
        /// </summary>
        public static Dictionary<int,Equipment> Equipments;
        /// <summary>
        /// A two-level table: the outer key is a quality, the inner key a value type, and the value
        /// is the AddedBase holding that pair's Min and MinAddStep. Init fills five qualities (L1,
        /// L2, L3, L4 and L10), each with the same fourteen value types. Every entry's BaseType
        /// repeats its inner key, so code holding only the AddedBase can still tell which value
        /// type it came from. Any other quality has no inner table at all, and GetAddBase turns
        /// that case into a null result.
        /// </summary>
        public static Dictionary<EquipmentQuality, Dictionary<EquipmentValueType,Equipment.AddedBase>> AddBases;
        /// <summary>
        /// Builds both tables from literals and assigns them to the static fields, replacing what
        /// they held; nothing is merged. A second call therefore yields fresh dictionaries and
        /// fresh entry objects, and references taken from the earlier ones keep their old contents.
        /// Collection initializers call Dictionary.Add, so a repeated key in either table or in any
        /// inner table throws ArgumentException. That leaves the field of the failing statement
        /// unassigned. Because AddBases is assigned first, a throw while building Equipments still
        /// leaves the new AddBases in place.
        /// </summary>
        public static void Init()
        {
            // Within each quality, the eight entries Atk, AtkRate, Matk, MatkRate, Hit, HitRate,
            // Flee and FleeRate share one Min and step. Def, DefRate, Mdef, MdefRate and HpRate
            // use ten times those figures, and Hp uses a hundred times. That gives L1 3/1, 30/10
            // and 300/100; L2 7/1, 70/10 and 700/100; L3 12/1, 120/10 and 1200/100; L4 16/2,
            // 160/20 and 1600/200; L10 24/3, 240/30 and 2400/300. From L1 to L3 the step stays 1,
            // 10 or 100 while Min grows. For L4 and L10 the step is one eighth of Min.
            AddBases = new Dictionary<EquipmentQuality, Dictionary<EquipmentValueType,Equipment.AddedBase>>
            {
                {
                    EquipmentQuality.L1, new Dictionary<EquipmentValueType, Equipment.AddedBase>
                    {
                        {
                            EquipmentValueType.Atk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Atk,
                                Min = 3, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.AtkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.AtkRate,
                                Min = 3, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Matk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Matk,
                                Min = 3, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.MatkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MatkRate,
                                Min = 3, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Def, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Def,
                                Min = 30, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.DefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.DefRate,
                                Min = 30, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Mdef, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Mdef,
                                Min = 30, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.MdefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MdefRate,
                                Min = 30, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Hp, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hp,
                                Min = 300,
                                MinAddStep = 100
                            }
                        },
                        {
                            EquipmentValueType.HpRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HpRate,
                                Min = 30, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Hit, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hit,
                                Min = 3, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.HitRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HitRate,
                                Min = 3,  MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Flee, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Flee,
                                Min = 3, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.FleeRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.FleeRate,
                                Min = 3, MinAddStep = 1
                            }
                        },
                    }
                },
                {
                    EquipmentQuality.L2, new Dictionary<EquipmentValueType, Equipment.AddedBase>
                    {
                        {
                            EquipmentValueType.Atk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Atk,
                                Min = 7, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.AtkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.AtkRate,
                                Min = 7, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Matk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Matk,
                                Min = 7, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.MatkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MatkRate,
                                Min = 7, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Def, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Def,
                                Min = 70, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.DefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.DefRate,
                                Min = 70, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Mdef, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Mdef,
                                Min = 70, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.MdefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MdefRate,
                                Min = 70, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Hp, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hp,
                                Min = 700,
                                MinAddStep = 100
                            }
                        },
                        {
                            EquipmentValueType.HpRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HpRate,
                                Min = 70, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Hit, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hit,
                                Min = 7, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.HitRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HitRate,
                                Min = 7,  MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Flee, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Flee,
                                Min = 7, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.FleeRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.FleeRate,
                                Min = 7, MinAddStep = 1
                            }
                        },
                    }
                },
                {
                    EquipmentQuality.L3, new Dictionary<EquipmentValueType, Equipment.AddedBase>
                    {
                        {
                            EquipmentValueType.Atk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Atk,
                                Min = 12, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.AtkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.AtkRate,
                                Min = 12, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Matk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Matk,
                                Min = 12, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.MatkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MatkRate,
                                Min = 12, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Def, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Def,
                                Min = 120, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.DefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.DefRate,
                                Min = 120, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Mdef, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Mdef,
                                Min = 120, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.MdefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MdefRate,
                                Min = 120, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Hp, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hp,
                                Min = 1200,
                                MinAddStep = 100
                            }
                        },
                        {
                            EquipmentValueType.HpRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HpRate,
                                Min = 120, MinAddStep = 10
                            }
                        },
                        {
                            EquipmentValueType.Hit, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hit,
                                Min = 12, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.HitRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HitRate,
                                Min = 12,  MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.Flee, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Flee,
                                Min = 12, MinAddStep = 1
                            }
                        },
                        {
                            EquipmentValueType.FleeRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.FleeRate,
                                Min = 12, MinAddStep = 1
                            }
                        },
                    }
                },
                // A-专彩属性范围
                {
                    EquipmentQuality.L4, new Dictionary<EquipmentValueType, Equipment.AddedBase>
                    {
                        {
                            EquipmentValueType.Atk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Atk,
                                Min = 16, MinAddStep = 2
                            }
                        },
                        {
                            EquipmentValueType.AtkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.AtkRate,
                                Min = 16, MinAddStep = 2
                            }
                        },
                        {
                            EquipmentValueType.Matk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Matk,
                                Min = 16,MinAddStep = 2
                            }
                        },
                        {
                            EquipmentValueType.MatkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MatkRate,
                                Min = 16, MinAddStep = 2
                            }
                        },
                        {
                            EquipmentValueType.Def, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Def,
                                Min = 160, MinAddStep = 20
                            }
                        },
                        {
                            EquipmentValueType.DefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.DefRate,
                                Min = 160, MinAddStep = 20
                            }
                        },
                        {
                            EquipmentValueType.Mdef, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Mdef,
                                Min = 160, MinAddStep = 20
                            }
                        },
                        {
                            EquipmentValueType.MdefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MdefRate,
                                Min = 160, MinAddStep = 20
                            }
                        },
                        {
                            EquipmentValueType.Hp, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hp,
                                Min = 1600,
                                MinAddStep = 200
                            }
                        },
                        {
                            EquipmentValueType.HpRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HpRate,
                                Min = 160, MinAddStep = 20
                            }
                        },
                        {
                            EquipmentValueType.Hit, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hit,
                                Min = 16, MinAddStep = 2
                            }
                        },
                        {
                            EquipmentValueType.HitRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HitRate,
                                Min = 16,  MinAddStep = 2
                            }
                        },
                        {
                            EquipmentValueType.Flee, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Flee,
                                Min = 16, MinAddStep = 2
                            }
                        },
                        {
                            EquipmentValueType.FleeRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.FleeRate,
                                Min = 16, MinAddStep = 2
                            }
                        },
                    }
                },
                // S-专彩属性范围
                {
                    EquipmentQuality.L10, new Dictionary<EquipmentValueType, Equipment.AddedBase>
                    {
                        {
                            EquipmentValueType.Atk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Atk,
                                Min = 24, MinAddStep = 3
                            }
                        },
                        {
                            EquipmentValueType.AtkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.AtkRate,
                                Min = 24, MinAddStep = 3
                            }
                        },
                        {
                            EquipmentValueType.Matk, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Matk,
                                Min = 24, MinAddStep = 3
                            }
                        },
                        {
                            EquipmentValueType.MatkRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MatkRate,
                                Min = 24, MinAddStep = 3
                            }
                        },
                        {
                            EquipmentValueType.Def, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Def,
                                Min = 240, MinAddStep = 30
                            }
                        },
                        {
                            EquipmentValueType.DefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.DefRate,
                                Min = 240, MinAddStep = 30
                            }
                        },
                        {
                            EquipmentValueType.Mdef, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Mdef,
                                Min = 240, MinAddStep = 30
                            }
                        },
                        {
                            EquipmentValueType.MdefRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.MdefRate,
                                Min = 240, MinAddStep = 30
                            }
                        },
                        {
                            EquipmentValueType.Hp, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hp,
                                Min = 2400,
                                MinAddStep = 300
                            }
                        },
                        {
                            EquipmentValueType.HpRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HpRate,
                                Min = 240, MinAddStep = 30
                            }
                        },
                        {
                            EquipmentValueType.Hit, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Hit,
                                Min = 24, MinAddStep = 3
                            }
                        },
                        {
                            EquipmentValueType.HitRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.HitRate,
                                Min = 24, MinAddStep = 3
                            }
                        },
                        {
                            EquipmentValueType.Flee, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.Flee,
                                Min = 24, MinAddStep = 3
                            }
                        },
                        {
                            EquipmentValueType.FleeRate, new Equipment.AddedBase
                            {
                                BaseType = EquipmentValueType.FleeRate,
                                Min = 24, MinAddStep = 3
                            }
                        },
                    }
                },
            };
            // Every entry sets Id equal to its dictionary key, but Init does nothing to tie the
            // two, so editing one means editing the other by hand. Weapon entries list Atk and
            // Matk, BodyTop Def and DefRate, BodyBottom Mdef and MdefRate, Wrap Hp and HpRate,
            // Head Hit and HitRate, and Shoes Flee and FleeRate. Ring1 and Ring2 entries set
            // AddedDepend to true and give no BaseValueTypes. Ids 1–8, 11–18, 21–28 and 31–38 use
            // quality L1, L2, L3 and L4 in turn, and every id from 101 up uses L10.
            Equipments = new Dictionary<int, Equipment>
            {
                // L1
                {1, new Equipment{ Id = 1,  Name = "厚剑", Quality = EquipmentQuality.L1, Type = EquipmentType.Weapon, IconKey = "101158", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {2, new Equipment{ Id = 2,  Name = "布衣", Quality = EquipmentQuality.L1, Type = EquipmentType.BodyTop, IconKey = "101160", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {3, new Equipment{ Id = 3,  Name = "布带", Quality = EquipmentQuality.L1, Type = EquipmentType.BodyBottom, IconKey = "101163", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {4, new Equipment{ Id = 4,  Name = "布肩", Quality = EquipmentQuality.L1, Type = EquipmentType.Wrap, IconKey = "101162", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {5, new Equipment{ Id = 5,  Name = "简盔", Quality = EquipmentQuality.L1, Type = EquipmentType.Head, IconKey = "101161", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {6, new Equipment{ Id = 6,  Name = "布靴", Quality = EquipmentQuality.L1, Type = EquipmentType.Shoes, IconKey = "101164", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {7, new Equipment{ Id = 7,  Name = "铁戒", Quality = EquipmentQuality.L1, Type = EquipmentType.Ring1, IconKey = "101165", AddedDepend = true}},
                {8, new Equipment{ Id = 8,  Name = "铁项链", Quality = EquipmentQuality.L1, Type = EquipmentType.Ring2, IconKey = "101166", AddedDepend = true}},
                // L2
                {11, new Equipment{ Id = 11,  Name = "钢剑", Quality = EquipmentQuality.L2, Type = EquipmentType.Weapon, IconKey = "101290", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {12, new Equipment{ Id = 12,  Name = "皮衣", Quality = EquipmentQuality.L2, Type = EquipmentType.BodyTop, IconKey = "101292", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {13, new Equipment{ Id = 13,  Name = "皮环", Quality = EquipmentQuality.L2, Type = EquipmentType.BodyBottom, IconKey = "101295", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {14, new Equipment{ Id = 14,  Name = "皮肩", Quality = EquipmentQuality.L2, Type = EquipmentType.Wrap, IconKey = "101294", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {15, new Equipment{ Id = 15,  Name = "钢盔", Quality = EquipmentQuality.L2, Type = EquipmentType.Head, IconKey = "101293", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {16, new Equipment{ Id = 16,  Name = "皮靴", Quality = EquipmentQuality.L2, Type = EquipmentType.Shoes, IconKey = "101296", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {17, new Equipment{ Id = 17,  Name = "宽戒", Quality = EquipmentQuality.L2, Type = EquipmentType.Ring1, IconKey = "101297",AddedDepend = true}},
                {18, new Equipment{ Id = 18,  Name = "幸运链", Quality = EquipmentQuality.L2, Type = EquipmentType.Ring2, IconKey = "101298",AddedDepend = true}},
                // L3
                {21, new Equipment{ Id = 21,  Name = "白银剑", Quality = EquipmentQuality.L3, Type = EquipmentType.Weapon, IconKey = "101356", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {22, new Equipment{ Id = 22,  Name = "秘银铠甲", Quality = EquipmentQuality.L3, Type = EquipmentType.BodyTop, IconKey = "101358", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {23, new Equipment{ Id = 23,  Name = "秘银腰带", Quality = EquipmentQuality.L3, Type = EquipmentType.BodyBottom, IconKey = "101361", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {24, new Equipment{ Id = 24,  Name = "秘银披肩", Quality = EquipmentQuality.L3, Type = EquipmentType.Wrap, IconKey = "101360", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {25, new Equipment{ Id = 25,  Name = "秘银盔", Quality = EquipmentQuality.L3, Type = EquipmentType.Head, IconKey = "101359", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {26, new Equipment{ Id = 26,  Name = "秘银靴", Quality = EquipmentQuality.L3, Type = EquipmentType.Shoes, IconKey = "101362", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {27, new Equipment{ Id = 27,  Name = "秘银环", Quality = EquipmentQuality.L3, Type = EquipmentType.Ring1, IconKey = "101363",AddedDepend = true}},
                {28, new Equipment{ Id = 28,  Name = "秘银链", Quality = EquipmentQuality.L3, Type = EquipmentType.Ring2, IconKey = "101364",AddedDepend = true}},
                // A-Sp
                {31, new Equipment{ Id = 31,  Name = "月魔剑", Quality = EquipmentQuality.L4, Type = EquipmentType.Weapon, IconKey = "101686", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {32, new Equipment{ Id = 32,  Name = "月魔护胸", Quality = EquipmentQuality.L4, Type = EquipmentType.BodyTop, IconKey = "101688", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {33, new Equipment{ Id = 33,  Name = "月魔腰带", Quality = EquipmentQuality.L4, Type = EquipmentType.BodyBottom, IconKey = "101361", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {34, new Equipment{ Id = 34,  Name = "月魔披肩", Quality = EquipmentQuality.L4, Type = EquipmentType.Wrap, IconKey = "101690", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {35, new Equipment{ Id = 35,  Name = "月魔盔", Quality = EquipmentQuality.L4, Type = EquipmentType.Head, IconKey = "101689", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {36, new Equipment{ Id = 36,  Name = "月魔靴", Quality = EquipmentQuality.L4, Type = EquipmentType.Shoes, IconKey = "101692", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {37, new Equipment{ Id = 37,  Name = "月魔环", Quality = EquipmentQuality.L4, Type = EquipmentType.Ring1, IconKey = "101693",AddedDepend = true}},
                {38, new Equipment{ Id = 38,  Name = "月魔项链", Quality = EquipmentQuality.L4, Type = EquipmentType.Ring2, IconKey = "101694",AddedDepend = true}},

                // 海盗派系制服
                {101, new Equipment{ Id = 101,  Name = "海盗武装", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113201", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {102, new Equipment{ Id = 102,  Name = "海盗长袍", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113202", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {103, new Equipment{ Id = 103,  Name = "海盗腰带", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113206", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {104, new Equipment{ Id = 104,  Name = "海盗披肩", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113205", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {105, new Equipment{ Id = 105,  Name = "海盗帽", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113203", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {106, new Equipment{ Id = 106,  Name = "海盗靴", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113204", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {107, new Equipment{ Id = 107,  Name = "海盗随饰", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113144",AddedDepend = true}},
                {108, new Equipment{ Id = 108,  Name = "海盗包", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113143",AddedDepend = true}},

                // 狼卫突击队
                {111, new Equipment{ Id = 111,  Name = "狼卫突击", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113145", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {112, new Equipment{ Id = 112,  Name = "狼卫钢甲", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113147", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {113, new Equipment{ Id = 113,  Name = "狼卫腰带", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113149", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {114, new Equipment{ Id = 114,  Name = "狼卫刺肩", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113148", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {115, new Equipment{ Id = 115,  Name = "狼卫面甲", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113146", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {116, new Equipment{ Id = 116,  Name = "狼卫护爪", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113150", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {117, new Equipment{ Id = 117,  Name = "狼卫腕卫", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113152",AddedDepend = true}},
                {118, new Equipment{ Id = 118,  Name = "狼卫刺环", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113151",AddedDepend = true}},

                // 邪骸螳螂队
                {121, new Equipment{ Id = 121,  Name = "邪骸证明", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113247", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {122, new Equipment{ Id = 122,  Name = "邪骸骨甲", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113250", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {123, new Equipment{ Id = 123,  Name = "邪骸卫腰", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113251", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {124, new Equipment{ Id = 124,  Name = "邪骸钢护", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113249", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {125, new Equipment{ Id = 125,  Name = "邪骸骷髅", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113248", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {126, new Equipment{ Id = 126,  Name = "邪骸之足", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113252", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {127, new Equipment{ Id = 127,  Name = "邪骸护腕", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113254",AddedDepend = true}},
                {128, new Equipment{ Id = 128,  Name = "邪骸骨链", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113253",AddedDepend = true}},

                // 士官齿轮队
                {131, new Equipment{ Id = 131,  Name = "士官冲击", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113207", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {132, new Equipment{ Id = 132,  Name = "士官长袖", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113210", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {133, new Equipment{ Id = 133,  Name = "士官腰带", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113211", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {134, new Equipment{ Id = 134,  Name = "士官肩带", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113209", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {135, new Equipment{ Id = 135,  Name = "士官礼帽", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113208", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {136, new Equipment{ Id = 136,  Name = "士官长靴", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113212", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {137, new Equipment{ Id = 137,  Name = "士官戒指", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113213",AddedDepend = true}},
                {138, new Equipment{ Id = 138,  Name = "士官宝链", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113214",AddedDepend = true}},

                // 冠军突击队（强攻）
                {141, new Equipment{ Id = 141,  Name = "冠军棒槌", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113109", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {142, new Equipment{ Id = 142,  Name = "冠军铠甲", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113112", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {143, new Equipment{ Id = 143,  Name = "冠军腰带", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113113", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {144, new Equipment{ Id = 144,  Name = "冠军披肩", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113111", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {145, new Equipment{ Id = 145,  Name = "冠军帽", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113110", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {146, new Equipment{ Id = 146,  Name = "冠军长靴", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113114", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {147, new Equipment{ Id = 147,  Name = "冠军戒指", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113116",AddedDepend = true}},
                {148, new Equipment{ Id = 148,  Name = "冠军项链", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113115",AddedDepend = true}},

                // 爵士先头部队（强速）
                {151, new Equipment{ Id = 151,  Name = "爵士刺击", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113185", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {152, new Equipment{ Id = 152,  Name = "爵士衣", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113192", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {153, new Equipment{ Id = 153,  Name = "爵士腰带", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113189", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {154, new Equipment{ Id = 154,  Name = "爵士披肩", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113190", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {155, new Equipment{ Id = 155,  Name = "爵士帽", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113191", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {156, new Equipment{ Id = 156,  Name = "爵士靴", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113186", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {157, new Equipment{ Id = 157,  Name = "爵士戒指", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113188",AddedDepend = true}},
                {158, new Equipment{ Id = 158,  Name = "爵士项链", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113187",AddedDepend = true}},

                // 指挥官边境部队（指挥）
                {161, new Equipment{ Id = 161,  Name = "指挥冲击", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113123", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {162, new Equipment{ Id = 162,  Name = "指挥衣", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113126", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {163, new Equipment{ Id = 163,  Name = "指挥官腰带", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113127", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {164, new Equipment{ Id = 164,  Name = "指挥官披肩", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113125", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {165, new Equipment{ Id = 165,  Name = "指挥帽", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113124", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {166, new Equipment{ Id = 166,  Name = "指挥靴", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113128", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {167, new Equipment{ Id = 167,  Name = "指挥官戒指", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113130",AddedDepend = true}},
                {168, new Equipment{ Id = 168,  Name = "指挥官项链", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113129",AddedDepend = true}},
                // 腐朽风暴小队（钝击）
                {171, new Equipment{ Id = 171,  Name = "腐朽掌握", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113131", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {172, new Equipment{ Id = 172,  Name = "腐朽裹护", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113134", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {173, new Equipment{ Id = 173,  Name = "腐朽腰带", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113135", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {174, new Equipment{ Id = 174,  Name = "腐朽披肩", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113133", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {175, new Equipment{ Id = 175,  Name = "腐朽头颅", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113132", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {176, new Equipment{ Id = 176,  Name = "腐朽靴", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113136", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {177, new Equipment{ Id = 177,  Name = "腐朽护腕", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113138",AddedDepend = true}},
                {178, new Equipment{ Id = 178,  Name = "腐朽项链", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113137",AddedDepend = true}},

                // 僵尸屠杀团（魔击）
                {181, new Equipment{ Id = 181,  Name = "僵尸指引", Quality = EquipmentQuality.L10, Type = EquipmentType.Weapon, IconKey = "113177", BaseValueTypes = new[] {EquipmentValueType.Atk,EquipmentValueType.Matk}}},
                {182, new Equipment{ Id = 182,  Name = "僵尸长袍", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyTop, IconKey = "113179", BaseValueTypes = new[] {EquipmentValueType.Def,EquipmentValueType.DefRate}}},
                {183, new Equipment{ Id = 183,  Name = "僵尸带", Quality = EquipmentQuality.L10, Type = EquipmentType.BodyBottom, IconKey = "113181", BaseValueTypes = new[] {EquipmentValueType.Mdef,EquipmentValueType.MdefRate}}},
                {184, new Equipment{ Id = 184,  Name = "僵尸披肩", Quality = EquipmentQuality.L10, Type = EquipmentType.Wrap, IconKey = "113180", BaseValueTypes = new[] {EquipmentValueType.Hp,EquipmentValueType.HpRate}}},
                {185, new Equipment{ Id = 185,  Name = "僵尸帽", Quality = EquipmentQuality.L10, Type = EquipmentType.Head, IconKey = "113178", BaseValueTypes = new[] {EquipmentValueType.Hit,EquipmentValueType.HitRate}}},
                {186, new Equipment{ Id = 186,  Name = "僵尸靴", Quality = EquipmentQuality.L10, Type = EquipmentType.Shoes, IconKey = "113182", BaseValueTypes = new[] {EquipmentValueType.Flee,EquipmentValueType.FleeRate}}},
                {187, new Equipment{ Id = 187,  Name = "僵尸护腕", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring1, IconKey = "113184",AddedDepend = true}},
                {188, new Equipment{ Id = 188,  Name = "僵尸项链", Quality = EquipmentQuality.L10, Type = EquipmentType.Ring2, IconKey = "113183",AddedDepend = true}},
            };
        }

        /// <summary>
        /// Looks up the outer table by quality, then the inner one by value type. It returns the
        /// stored AddedBase object itself, so a caller that changes its fields changes the shared
        /// table for everyone. For example, id 24 has quality L3 and base value types Hp and
        /// HpRate. GetAddBase(L3, Hp) then yields Min 1200 with MinAddStep 100, and GetAddBase(L3,
        /// HpRate) yields Min 120 with MinAddStep 10. Calling it before Init throws
        /// NullReferenceException, because AddBases is still null.
        /// </summary>
        public static Equipment.AddedBase GetAddBase(EquipmentQuality quality, EquipmentValueType valueType)
        {
            // The && short-circuits, so the inner lookup runs only when the quality key exists;
            // addBase here is that quality's inner dictionary. Both TryGetValue calls return false
            // on a missing key instead of throwing, which lets the method fall through to null
            // rather than raise KeyNotFoundException.
            if (AddBases.TryGetValue(quality, out var addBase) && addBase.TryGetValue(valueType, out var value))
            {
                // In the table Init builds, this entry's BaseType always equals the valueType that
                // was passed in.
                return value;
            }

            // Reached when the quality has no entry, meaning any quality other than L1, L2, L3, L4
            // or L10. It is also reached when valueType is outside the fourteen types every inner
            // table holds. Callers must test for null before reading Min or MinAddStep.
            return null;
        }
    }
}
