/*
 * Holds a fixed skill table for nine hero classes and answers lookups against it. Init first
 * builds SkillMap, which holds one ordered list of Skill definitions per HeroType. It then walks
 * those lists to fill SkillIdMap, a flat index from skill Id to the same Skill objects.
 * GetHeroSkills and IsHeroSkill read SkillMap by hero class, while GetHeroSkill reads SkillIdMap
 * by Id alone and ignores the class. Both maps are static state shared by every caller and stay
 * null until Init runs, so Init has to come before any lookup. Each skill's description embeds the
 * C1, C2 and Ce color tags around its figures and format placeholders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix
{
    /// <summary>
    /// The class has no instance state, so one table serves the whole program rather than one per
    /// hero or per battle. Everything lives in the public static fields. A second call to Init
    /// swaps fresh dictionaries into those fields for every caller at once.
    /// </summary>
    public static class ConfigSkill
    {
        /// <summary>
        /// Keyed by hero class. Each value is that class's skill list in the order written in Init:
        /// Sword has 15 skills and each of the other eight classes has 6. The field is public and
        /// not readonly, so it is null until Init assigns it, and any code can replace or edit it
        /// afterwards. SkillIdMap is derived from these lists inside Init, so later edits to a list
        /// or to this field are not reflected in the index.
        /// </summary>
        public static Dictionary<HeroType, List<Skill>> SkillMap;
        /// <summary>
        /// Flat index from Skill.Id to Skill, filled at the end of Init from SkillMap. GetHeroSkill
        /// can return null, so Skill is a reference type. The values here are therefore the same
        /// instances stored in SkillMap's lists, not copies, and a change made to a Skill through
        /// one map is visible through the other. With the table in Init it ends up holding 63
        /// entries. It is null until Init runs.
        /// </summary>
        public static Dictionary<int, Skill> SkillIdMap;
        /// <summary>
        /// Opening Unity rich-text color tag carrying a hex RGB value. In the descriptions it
        /// mostly wraps fixed figures such as "100%", "10" or "5次". A few placeholders sit inside
        /// it too, for example skill 601's {0} and the {1} of skills 502 to 506 and 704. In Init
        /// each use is paired with a Ce, so the color covers only the wrapped fragment.
        /// </summary>
        public const string C1 = "<color=#8C0000>";
        /// <summary>
        /// Second opening color tag, used in the descriptions mainly around the {0} and {1}
        /// placeholders that are filled later. This sets the variable part of a description apart
        /// from the fixed figures in C1. Like C1 and Ce, it contains no brace characters. A
        /// description can therefore go through string.Format without the tags being read as format
        /// items.
        /// </summary>
        public const string C2 = "<color=#038CE6>";
        /// <summary>
        /// Closing tag shared by C1 and C2. Rich-text color tags nest like markup, so an opening
        /// tag without its own Ce would keep coloring the following text. Skill 402 shows two pairs
        /// placed back to back: a C2 pair around the {0} figure, followed at once by a C1 pair
        /// around the multiplier text.
        /// </summary>
        public const string Ce = "</color>";
        /// <summary>
        /// Builds both tables from scratch. It must run before any lookup method, because those
        /// methods call TryGetValue on SkillMap or SkillIdMap and would throw
        /// NullReferenceException on a null field. SkillMap is assigned first and the index is
        /// derived from it afterwards. Reversing the two steps would iterate a null SkillMap, or a
        /// stale one on a repeat call. Every call creates new Skill objects and new dictionaries,
        /// so a Skill obtained before a repeat Init is no longer the one stored in the maps.
        /// </summary>
        public static void Init()
        {
            // The collection initializer calls Add for each HeroType, so listing a class twice
            // throws ArgumentException. Skill Ids run 1–15 for Sword and from 101, 201, … 801
            // for the other classes. They must be unique across all classes because SkillIdMap is
            // keyed by Id alone. Key is not unique: "s3", "s6", "s7", "s8", "s9", "s12", "s13",
            // "s14" and "s105" each appear on more than one entry, so nothing may index skills by
            // Key. Descriptions are composite format strings. Every description that contains {1}
            // also sets Factor2. If a description is passed to string.Format with fewer arguments
            // than its highest placeholder index needs, the call throws FormatException. Fields
            // left out of an initializer keep whatever default Skill gives them. Example: skill
            // 2's description becomes
            // "回复自己最大生命值的<color=#8C0000>1%</color>+<color=#038CE6>{0}%</color>", with {0} still to
            // be filled.
            SkillMap = new Dictionary<HeroType, List<Skill>>
            {
                {
                    HeroType.Sword, new List<Skill>
                    {
                        new Skill{Id = 1,
                            Key = "s1",
                            IsMagicSkill = false,
                            Name = "狂风剑",
                            Desc = "使用狂风之击攻击敌人，造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，并有2%几率击晕敌人"+C1+"1"+Ce+"秒",
                            Factor = 5f,
                            EffectShowOnEnemy = false},

                        new Skill{Id = 2,
                            Key = "s2",
                            IsMagicSkill = false,
                            Name = "快速回复",
                            Desc = "回复自己最大生命值的"+C1+"1%"+Ce+"+"+C2+"{0}%"+Ce+"",
                            Factor = 0.25f,
                            IsToSelfGroup = true,
                            EffectShowOnEnemy = false,},

                        new Skill{Id = 3,
                            Key = "s3",
                            IsMagicSkill = false,
                            Name = "破甲",
                            Desc = "对敌方使用破甲术,使物理防御减少"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"，持续"+C1+"3"+Ce+"秒",
                            Factor = 1f,
                            UIOffset = new Vector2(-20, 0),
                            EffectShowOnEnemy = true,},

                        new Skill{Id = 4,
                            Key = "s4",
                            IsMagicSkill = false,
                            Name = "爆裂剑",
                            Desc = "愤怒一击，对敌人及周围造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 2.5f,
                            AtkType = SkillAtkType.Round,
                            EffectShowOnEnemy = true},

                        new Skill{Id = 5,
                            Key = "s5",
                            IsMagicSkill = false,
                            Name = "落石",
                            Desc = "从天空召唤落石，对敌人造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 5f,
                            EffectShowOnEnemy = true,
                            PreTime = 800,
                            UIOffset = new Vector2(0f, 50f)},

                        new Skill{Id = 6,
                            Key = "s6",
                            IsMagicSkill = true,
                            Name = "治疗术",
                            Desc = "回复魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"生命",
                            Factor = 5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0f, 20f),},

                        new Skill{Id = 7,
                            Key = "s7",
                            IsMagicSkill = false,
                            Name = "敏捷增幅",
                            Desc = "提高灵活A"+C1+"10"+Ce+"点，持续"+C2+"{0}"+Ce+"秒",
                            Factor = 0.25f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0, 0)},

                        new Skill{Id = 8,
                            Key = "s8",
                            IsMagicSkill = false,
                            Name = "毒刃",
                            Desc = "使用毒刃攻击敌人，造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0, 0)},

                        new Skill{Id = 9,
                            Key = "s9",
                            IsMagicSkill = true,
                            Name = "圣光术",
                            Desc = "召唤圣光攻击敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0, 0)},

                        new Skill{Id = 10,
                            Key = "s10",
                            IsMagicSkill = false,
                            Name = "防御盾",
                            Desc = "召唤一道防御物理攻击的防护罩，增加"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"的物理防御，持续"+C1+"3"+Ce+"秒",
                            Factor = 1f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(5, 55)},

                        new Skill{Id = 11,
                            Key = "s11",
                            IsMagicSkill = false,
                            Name = "攻击祝福",
                            Desc = "召唤神之祝福，增加"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"的物理攻击，持续"+C1+"3"+Ce+"秒",
                            Factor = 1f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(15, 0)},

                        new Skill{Id = 12,
                            Key = "s12",
                            IsMagicSkill = true,
                            Name = "火箭术",
                            Desc = "召唤火箭攻击敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(30, 220),
                            PreTime = 400,},

                        new Skill{Id = 13,
                            Key = "s13",
                            IsMagicSkill = true,
                            Name = "雷击术",
                            Desc = "召唤雷击攻击敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0, 110),
                            PreTime = 150,},

                        new Skill{Id = 14,
                            Key = "s14",
                            IsMagicSkill = true,
                            Name = "冰箭术",
                            Desc = "召唤冰箭攻击敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(30, 255),
                            PreTime = 250,},

                        new Skill{Id = 15,
                            Key = "s15",
                            IsMagicSkill = true,
                            Name = "地震术",
                            Desc = "崩裂大地攻击敌人，对敌人及周围造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 2.5f,
                            AtkType = SkillAtkType.Round,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0, 50)},
                    }
                },
                {
                    HeroType.Knight, new List<Skill>
                    {
                        new Skill{Id = 101,
                            Key = "s101",
                            IsMagicSkill = false,
                            Name = "矛刺术",
                            Desc = "挥动武器全力刺击，对整行敌人造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 20f,
                            AtkType = SkillAtkType.LineY,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            PreTime = 500,
                            SkillCostTimes = 2},

                        new Skill{Id = 102,
                            Key = "s102",
                            IsMagicSkill = false,
                            Name = "列斩术",
                            Desc = "挥动武器全力挥斩，对整列敌人造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 20f,
                            AtkType = SkillAtkType.LineX,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(50,0),
                            PreTime = 500,
                            SkillCostTimes = 2},

                        new Skill{Id = 103,
                            Key = "s103",
                            IsMagicSkill = false,
                            Name = "速攻战术",
                            Desc = "全速操控武器，普通攻击造成两次伤害，持续"+C2+"{0}"+Ce+"秒",
                            Factor = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            SkillCostTimes = 3},

                        new Skill{Id = 104,
                            Key = "s104",
                            IsMagicSkill = false,
                            Name = "反击准备",
                            Desc = "受到敌人伤害时，进行普攻反击，持续"+C2+"{0}"+Ce+"秒",
                            Factor = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(-15, 30),
                            SkillCostTimes = 3},

                        new Skill{Id = 105,
                            Key = "s105",
                            IsMagicSkill = false,
                            Name = "强化快速回复",
                            Desc = "回复自己最大生命值的"+C2+"{0}%"+Ce+"",
                            Factor = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            SkillCostTimes = 2
                        },
                        new Skill{Id = 106,
                            Key = "s106",
                            IsMagicSkill = false,
                            Name = "爆裂斩",
                            Desc = "全力一斩，对敌人造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，并降低敌方物理防御"+C2+"{1}"+Ce+"%，持续5秒。",
                            Factor = 45,
                            Factor2 = 1.5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(-15, 40),
                            PreTime = 200,
                            SkillCostTimes = 5},
                    }
                },
                {
                    HeroType.Crusader, new List<Skill>
                    {
                        new Skill{Id = 201,
                            Key = "s201",
                            IsMagicSkill = false,
                            Name = "盾甲术",
                            Desc = "装备盾牌抵抗敌人物理伤害，"+C2+"{0}%"+Ce+"几率完全抵抗此次伤害，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 1.5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            SkillCostTimes = 3},

                        new Skill{Id = 202,
                            Key = "s202",
                            IsMagicSkill = false,
                            Name = "反甲术",
                            Desc = "当受到物理伤害时，反射"+C2+"{0}%"+Ce+"的伤害给敌人，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 1.5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            SkillCostTimes = 2},

                        new Skill{Id = 203,
                            Key = "s203",
                            IsMagicSkill = false,
                            Name = "生命审判",
                            Desc = "对自己施放审判，接下来的"+C1+"5次"+Ce+"普通攻击造成自己"+C2+"{0}%"+Ce+"的总生命的无视防御力物理伤害",
                            Factor = 0.4f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            SkillCostTimes = 5},

                        new Skill{Id = 204,
                            Key = "s204",
                            IsMagicSkill = true,
                            AtkType = SkillAtkType.Round,
                            Name = "十字判决",
                            Desc = "对敌人及周围施放十字判决，造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，魔法攻击"+C1+"100%"+Ce+"+"+C2+"{1}%"+Ce+"伤害，持续"+C1+"5"+Ce+"次",
                            Factor = 5f,
                            Factor2 = 5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(290f, 200f),
                            PreTime = 100,
                            Times = 5,
                            MultiInterval = 150,
                            EffectOnlyOneCenter = true,
                            SkillCostTimes = 5},

                        new Skill{Id = 205,
                            Key = "s3",
                            IsMagicSkill = false,
                            Name = "强化破甲",
                            Desc = "对敌方使用破甲术,使物理和魔法防御减少"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"，持续"+C1+"5"+Ce+"秒",
                            Factor = 2f,
                            UIOffset = new Vector2(-20, 0),
                            EffectShowOnEnemy = true,
                            SkillCostTimes = 2
                        },
                        new Skill{Id = 206,
                            Key = "s6",
                            IsMagicSkill = true,
                            Name = "治疗术",
                            Desc = "回复自己最大生命值的"+C2+"{0}%"+Ce+"",
                            Factor = 0.4f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0f, 20f),
                            SkillCostTimes = 1
                        },

                    }
                },
                {
                    HeroType.Assassin, new List<Skill>
                    {
                        new Skill{Id = 301,
                            Key = "s301",
                            IsMagicSkill = false,
                            Name = "暗杀",
                            Desc = "对敌人造成"+C1+"10"+Ce+"次伤害，每次造成物理攻击"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 7f,
                            AtkType = SkillAtkType.Single,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(30f, 0),
                            MultiInterval = 250,
                            Times = 10,
                            SkillCostTimes = 5},

                        new Skill{Id = 302,
                            Key = "s7",
                            IsMagicSkill = false,
                            Name = "强化敏捷增幅",
                            Desc = "提高灵活A"+C1+"20"+Ce+"点，持续"+C2+"{0}"+Ce+"秒",
                            Factor = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0, 0),
                            SkillCostTimes = 3},
                        new Skill{Id = 303,
                            Key = "s303",
                            IsMagicSkill = false,
                            Name = "暗之影",
                            Desc = "提高闪避"+C2+"{0}"+Ce+"点，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 2.5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(-45, -25),
                            SkillCostTimes = 2},
                        new Skill{Id = 304,
                            Key = "s105",
                            IsMagicSkill = false,
                            Name = "强化快速回复",
                            Desc = "回复自己最大生命值的"+C2+"{0}%"+Ce+"",
                            Factor = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 305,
                            Key = "s305",
                            IsMagicSkill = false,
                            Name = "暴击大师",
                            Desc = "增加自己暴击伤害"+C2+"{0}%"+Ce+"，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 10f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(-15f, 25),
                            SkillCostTimes = 4},
                        new Skill{Id = 306,
                            Key = "s306",
                            IsMagicSkill = false,
                            Name = "影之刺",
                            Desc = "暗影中的致命一击，对整行敌人造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 30f,
                            AtkType = SkillAtkType.LineY,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0, -80),
                            PreTime = 100,
                            SkillCostTimes = 3},
                    }
                },
                {
                    HeroType.Rogue, new List<Skill>
                    {
                        new Skill{Id = 401,
                            Key = "s401",
                            IsMagicSkill = false,
                            Name = "涂毒",
                            Desc = "对武器涂毒，普通攻击命中时自身叠加1层"+C1+"毒灵"+Ce+"，持续"+C2+"{0}"+Ce+"秒",
                            Factor = 0.5f,
                            IsToSelfGroup = true,
                            EffectShowOnEnemy = false,
                            SkillCostTimes = 3},
                        new Skill{Id = 402,
                            Key = "s402",
                            IsMagicSkill = false,
                            Name = "毒气猎杀",
                            Desc = "消耗自身的所有"+C1+"毒灵"+Ce+"层数，对敌人造成物理攻击("+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+C1+")x毒灵层数"+Ce+"的伤害，并标记敌人"+C1+"毒染"+Ce+"状态，持续5秒",
                            Factor = 5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            SkillCostTimes = 5},
                        new Skill{Id = 403,
                            Key = "s403",
                            IsMagicSkill = false,
                            Name = "病毒散播",
                            Desc = "消耗自身的所有"+C1+"毒灵"+Ce+"层数，对所有敌人造成物理攻击"+C2+"{0}%"+Ce+C1+"x毒灵层数"+Ce+"的伤害，并标记敌人"+C1+"毒染"+Ce+"状态，持续5秒",
                            Factor = 5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            AtkType = SkillAtkType.All,
                            EffectOnlyOneCenter = true,
                            SkillCostTimes = 4,
                            UIOffset = new Vector2(250f, 50f)
                            },
                        
                        new Skill{Id = 404,
                            Key = "s404",
                            IsMagicSkill = false,
                            Name = "毒性吸取",
                            Desc = "吸取当前敌人的"+C1+"毒染"+Ce+"状态，转化为自身的"+C1+"毒灵"+Ce+"层数",
                            Factor = 10f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            SkillCostTimes = 3},
                            
                        new Skill{Id = 405,
                            Key = "s8",
                            IsMagicSkill = false,
                            Name = "强化毒刃",
                            Desc = "使用毒刃攻击敌人，造成物理攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 40f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0, 0),
                            SkillCostTimes = 3},
                            
                        new Skill{Id = 406,
                            Key = "s7",
                            IsMagicSkill = false,
                            Name = "强化敏捷增幅",
                            Desc = "提高灵活A"+C1+"20"+Ce+"点，持续"+C2+"{0}"+Ce+"秒",
                            Factor = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0, 0),
                            SkillCostTimes = 3},
                    }
                },
                {
                
                    HeroType.Wizard, new List<Skill>
                    {
                        new Skill{Id = 501,
                            Key = "s501",
                            IsMagicSkill = true,
                            Name = "黑暗盾",
                            Desc = "在自己脚下行成魔法防御墙，免疫"+C2+"{0}次"+Ce+"物理伤害，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 0.5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0f, 0f),
                            SkillCostTimes = 5
                        },
                        new Skill{Id = 502,
                            Key = "s502",
                            IsMagicSkill = true,
                            Name = "暴风雪",
                            Desc = "攻击全体敌人"+C1+"5次"+Ce+"，造成魔法攻击"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，敌人切换水属性状态"+C1+"{1}秒"+Ce+"，受到风属性法术攻击时造成3倍伤害",
                            Factor = 4.5f,
                            Factor2 = 0.25f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(250, 100),
                            Times = 5,
                            MultiInterval = 200,
                            AtkType = SkillAtkType.All,
                            EffectOnlyOneCenter = true,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 503,
                            Key = "s503",
                            IsMagicSkill = true,
                            Name = "风雷击",
                            Desc = "攻击全体敌人"+C1+"5次"+Ce+"，造成魔法攻击"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，敌人切换风属性状态"+C1+"{1}秒"+Ce+"，受到土属性法术攻击时造成3倍伤害",
                            Factor = 4.5f,
                            Factor2 = 0.25f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(250, 50),
                            Times = 5,
                            MultiInterval = 200,
                            AtkType = SkillAtkType.All,
                            EffectOnlyOneCenter = true,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 504,
                            Key = "s504",
                            IsMagicSkill = true,
                            Name = "大地崩裂",
                            Desc = "攻击全体敌人"+C1+"5次"+Ce+"，造成魔法攻击"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，敌人切换土属性状态"+C1+"{1}秒"+Ce+"，受到火属性法术攻击时造成3倍伤害",
                            Factor = 4.5f,
                            Factor2 = 0.25f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(250, 50),
                            Times = 5,
                            MultiInterval = 200,
                            AtkType = SkillAtkType.All,
                            EffectOnlyOneCenter = true,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 505,
                            Key = "s505",
                            IsMagicSkill = true,
                            Name = "火焰蔓延",
                            Desc = "攻击全体敌人"+C1+"5次"+Ce+"，造成魔法攻击"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，敌人切换火属性状态"+C1+"{1}秒"+Ce+"，受到水属性法术攻击时造成3倍伤害",
                            Factor = 4.5f,
                            Factor2 = 0.25f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(300, 20),
                            Times = 5,
                            MultiInterval = 200,
                            AtkType = SkillAtkType.All,
                            EffectOnlyOneCenter = true,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 506,
                            Key = "s506",
                            IsMagicSkill = true,
                            Name = "生命沼泽",
                            Desc = "对单个敌人造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，同时回复造成魔法伤害"+C1+"{1}%"+Ce+"的生命",
                            Factor = 35f,
                            Factor2 = 2.5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0f, 50),
                            AtkType = SkillAtkType.Single,
                            PreTime = 100,
                            SkillCostTimes = 4
                        },
                    }
                },
                {   HeroType.Sage, new List<Skill>
                    {
                        new Skill{Id = 601,
                            Key = "s601",
                            IsMagicSkill = true,
                            Name = "攻击施法",
                            Desc = "普通攻击命中时有"+C1+"{0}%"+Ce+"几率连续施放"+C1+"5"+Ce+"发魔法剑（强化火箭术、强化冰箭术、强化雷击术、强化地炎术），持续"+C2+"{1}"+Ce+"秒，不可叠加",
                            Factor = 5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(-10, 10),
                            SkillCostTimes = 5
                        },
                        new Skill{Id = 602,
                            Key = "s12",
                            IsMagicSkill = true,
                            Name = "强化火箭术",
                            Desc = "召唤火箭攻击敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，敌人切换火属性状态"+C1+"{1}秒"+Ce+"，受到水属性法术攻击时造成2倍伤害",
                            Factor = 10f,
                            Factor2 = 0.25f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(30, 220),
                            PreTime = 400,
                            MultiInterval = 100,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 603,
                            Key = "s14",
                            IsMagicSkill = true,
                            Name = "强化冰箭术",
                            Desc = "召唤冰箭攻击敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，敌人切换水属性状态"+C1+"{1}秒"+Ce+"，受到风属性法术攻击时造成2倍伤害",
                            Factor = 10f,
                            Factor2 = 0.25f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(30, 255),
                            PreTime = 250,
                            MultiInterval = 100,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 604,
                            Key = "s13",
                            IsMagicSkill = true,
                            Name = "强化雷击术",
                            Desc = "召唤雷击攻击敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，敌人切换风属性状态"+C1+"{1}秒"+Ce+"，受到土属性法术攻击时造成2倍伤害",
                            Factor = 10f,
                            Factor2 = 0.25f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0, 110),
                            PreTime = 150,
                            MultiInterval = 100,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 605,
                            Key = "s605",
                            IsMagicSkill = true,
                            Name = "强化地炎术",
                            Desc = "召唤地炎包围敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害，敌人切换土属性状态"+C1+"{1}秒"+Ce+"，受到火属性法术攻击时造成2倍伤害",
                            Factor = 10f,
                            Factor2 = 0.25f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0, 0),
                            PreTime = 100,
                            MultiInterval = 100,
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 606,
                            Key = "s606",
                            IsMagicSkill = true,
                            Name = "生命回馈",
                            Desc = "普通攻击回复魔法攻击力"+C2+"{0}%"+Ce+"的生命，持续"+C2+"{1}"+Ce+"秒，不可叠加",
                            Factor = 5,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0f, 0f),
                            SkillCostTimes = 5
                        },
                    }
                },
                {   HeroType.Priest, new List<Skill>
                    {
                        new Skill{Id = 701,
                            Key = "s9",
                            IsMagicSkill = true,
                            Name = "强化圣光术",
                            Desc = "召唤圣光攻击敌人，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 45f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0f, 0f),
                            SkillCostTimes = 4
                        },
                        new Skill{Id = 702,
                            Key = "s702",
                            IsMagicSkill = true,
                            Name = "免伤祈福",
                            Desc = "提高自身"+C2+"{0}%"+Ce+"最终伤害减免，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 1.5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0f, 50f),
                            SkillCostTimes = 4
                        },
                        new Skill
                        {
                            Id = 703,
                            Key = "s703",
                            IsMagicSkill = true,
                            Name = "圣耀之光",
                            Desc = "在脚下施放后，每秒回复全体最大生命值"+C2+"{0}%"+Ce+"的血量，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 1f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0, 130),
                            SkillCostTimes = 5
                        },
                        new Skill
                        {
                            Id = 704,
                            Key = "s704",
                            IsMagicSkill = true,
                            Name = "复活之护",
                            Desc = "使用后获得"+C1+"复活之护"+Ce+"状态，"+C2+"{0}"+Ce+"秒内死亡会立即复活，一回合最多"+C1+"{1}"+Ce+"次",
                            Factor = 0.25f,
                            Factor2 = 0.15f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(-15, 65),
                            SkillCostTimes = 5
                        },
                        new Skill
                        {
                            Id = 705,
                            Key = "s705",
                            IsMagicSkill = true,
                            Name = "十字裁决",
                            Desc = "攻击全体敌人"+C1+"10次"+Ce+"，造成魔法攻击"+C1+"100%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 10,
                            AtkType = SkillAtkType.All,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(250f, 0),
                            PreTime = 0,
                            Times = 10,
                            MultiInterval = 120,
                            EffectOnlyOneCenter = true,
                            SkillCostTimes = 5
                        },
                        new Skill
                        {
                            Id = 706,
                            Key = "s706",
                            IsMagicSkill = true,
                            Name = "双倍打击",
                            Desc = "对敌人造成"+C1+"双倍打击"+Ce+"状态，受到伤害时伤害翻倍，持续"+C2+"{0}"+Ce+"秒",
                            Factor = 0.05f,
                            AtkType = SkillAtkType.Single,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0f, 80f),
                            SkillCostTimes = 4
                        },
                    }
                },
                {
                    HeroType.Monk, new List<Skill>
                    {
                        new Skill{Id = 801,
                            Key = "s801",
                            IsMagicSkill = false,
                            Name = "武装准备",
                            Desc = "开始战斗准备，转为"+C1+"武装准备"+Ce+"状态，提升物理攻击"+C2+"{0}%"+Ce+"，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(-90f, 270f),
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 802,
                            Key = "s802",
                            IsMagicSkill = false,
                            Name = "武装强化",
                            Desc = "在"+C1+"武装准备"+Ce+"状态下使用生效，吸收"+C1+"武装准备"+Ce+"状态的物理攻击加成，并提升魔法攻击"+C2+"{0}%"+Ce+"，转为"+C1+"武装强化"+Ce+"状态，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0, 0),
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 803,
                            Key = "s803",
                            IsMagicSkill = false,
                            Name = "状态合成",
                            Desc = "在" +C1+"武装强化"+Ce+"状态下使用生效，吸收"+C1+"武装强化"+Ce+"状态的总攻击加成，并提升物理与魔法攻击加成"+C2+"{0}%"+Ce+"的效果，转为"+C1+"状态合成"+Ce+"状态，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(0, 0),
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 804,
                            Key = "s804",
                            IsMagicSkill = false,
                            Name = "状态气爆",
                            Desc = "在" +C1+"状态合成"+Ce+"状态下使用生效，吸收"+C1+"状态合成"+Ce+"的总攻击加成，并提升物理与魔法防御"+C2+"{0}%"+Ce+"，转为"+C1+"状态气爆"+Ce+"状态，持续"+C2+"{1}"+Ce+"秒",
                            Factor = 10f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = false,
                            IsToSelfGroup = true,
                            UIOffset = new Vector2(-10, 20),
                            SkillCostTimes = 3
                        },
                        new Skill{Id = 805,
                            Key = "s805",
                            IsMagicSkill = false,
                            Name = "正义之拳",
                            Desc = "在" +C1+"状态气爆"+Ce+"状态下使用生效，吸收"+C1+"状态气爆"+Ce+"的总攻击加成，对敌人造成最终物理攻击"+C2+"{0}%"+Ce+"与最终魔法攻击"+C2+"{1}%"+Ce+"加成后的伤害，使用后"+C1+"状态气爆"+Ce+"状态消失",
                            Factor = 2.5f,
                            Factor2 = 0.5f,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0f, 80f),
                            PreTime = 100,
                            SkillCostTimes = 5
                        },
                        new Skill{Id = 806,
                            Key = "s806",
                            IsMagicSkill = false,
                            Name = "连合拳",
                            Desc = "对敌人造成"+C1+"5"+Ce+"次伤害，每次造成物理攻击"+C1+"10%"+Ce+"+"+C2+"{0}%"+Ce+"伤害",
                            Factor = 4.5f,
                            AtkType = SkillAtkType.Single,
                            EffectShowOnEnemy = true,
                            IsToSelfGroup = false,
                            UIOffset = new Vector2(0f, 0f),
                            MultiInterval = 100,
                            Times = 5,
                            SkillCostTimes = 3
                        },
                    }
                },
            };

            // A fresh dictionary is created instead of clearing the old one, so no entries from an
            // earlier Init can linger. Callers still holding the old dictionary keep seeing the
            // old set of Skill objects, unaffected by this rebuild.
            SkillIdMap = new Dictionary<int, Skill>();
            // Visits every hero's list in SkillMap. The order in which the hero lists are visited
            // does not change the result, because each skill goes in under its own Id and no
            // lookup depends on insertion order.
            foreach (var skills in SkillMap.Values)
            {
                // Inner walk over one hero's skills in declaration order. With 15 Sword skills and
                // 6 for each of the other eight classes, the two loops together visit 63 skills.
                foreach (var skill in skills)
                {
                    // Add is used rather than the indexer, so a repeated Id throws
                    // ArgumentException instead of letting the later skill overwrite the earlier
                    // one. If that throw happened, SkillMap would already be assigned while
                    // SkillIdMap was only partly filled. GetHeroSkill would then return null for
                    // every skill not yet added. Skill 205 shows why Ids, not Keys, are the index:
                    // it shares Key "s3" with skill 3, but both enter without conflict because
                    // their Ids differ. The stored value is the reference held in the hero's list.
                    SkillIdMap.Add(skill.Id, skill);
                }
            }
        }

        /// <summary>
        /// Returns the skill list for one hero class straight out of SkillMap, or null when the
        /// class has no entry. The list is the live one stored in the map, not a copy. A caller
        /// that adds, removes or reorders items therefore changes what IsHeroSkill sees for that
        /// class, while SkillIdMap keeps its existing entries until the next Init. The method
        /// throws NullReferenceException if Init has not run, since SkillMap is still null.
        /// </summary>
        public static List<Skill> GetHeroSkills(HeroType heroType)
        {
            // TryGetValue performs a single lookup and hands back the list through skills. For
            // example, GetHeroSkills(HeroType.Knight) yields the six-item list that starts with
            // skill 101 and ends with skill 106.
            if (SkillMap.TryGetValue(heroType, out var skills))
            {
                // This is the same List instance stored under this hero in SkillMap, so the caller
                // shares it with every other user of the table.
                return skills;
            }

            // Reached for any HeroType value that has no entry in SkillMap, meaning any class
            // besides the nine listed in Init. Callers must check for null before iterating.
            return null;
        }

        /// <summary>
        /// Tells whether a skill Id belongs to a given hero class by scanning that class's list in
        /// SkillMap, so the answer depends on the hero as well as the Id. For example,
        /// IsHeroSkill(HeroType.Knight, 101) is true, while IsHeroSkill(HeroType.Knight, 1) is
        /// false even though Id 1 exists, because it sits in the Sword list. Matching is by Id only
        /// and Key plays no part. Skills 7, 302 and 406 all share Key "s7", yet none of them counts
        /// for another's class.
        /// </summary>
        public static bool IsHeroSkill(HeroType heroType, int skillId)
        {
            // Starts at false, so a missing hero class and an Id absent from the list both fall
            // through to the same negative answer.
            bool result = false;
            // An unknown hero class is not an error here: the lookup fails and false is returned.
            // GetHeroSkills, by contrast, returns null for such a class. Like the other lookups,
            // this call throws NullReferenceException if Init has not assigned SkillMap.
            if (SkillMap.TryGetValue(heroType, out var skills))
            {
                // Linear scan over the live list. The longest list in Init is Sword's, with 15
                // skills, so the work stays small. Any edit a caller made through the list
                // returned by GetHeroSkills is reflected in the answer.
                foreach (var skill in skills)
                {
                    // Compares Id values, not object references. A Skill object created outside
                    // Init with a matching Id is not in the list and so never matches here. A
                    // duplicate Id added to this list would also match.
                    if (skill.Id == skillId)
                    {
                        // The first match settles the answer.
                        result = true;
                        // Stops the scan once a match is found, since later items cannot change
                        // the result.
                        break;
                    }
                }
            }

            // The single exit point. It returns true only when the loop found the Id in this
            // hero's list, and false in every other case, including an unknown hero.
            return result;
        }

        /// <summary>
        /// Looks up a skill by Id across all classes through SkillIdMap and does no hero check. A
        /// caller that must know whether the skill belongs to a particular hero has to call
        /// IsHeroSkill as well. For example, GetHeroSkill(604) returns the Sage skill whose Key is
        /// "s13", not Sword skill 13, which shares that Key. The method throws
        /// NullReferenceException if Init has not assigned SkillIdMap.
        /// </summary>
        public static Skill GetHeroSkill(int skillId)
        {
            // A hash lookup on the flat index, rather than a scan through all nine hero lists in
            // SkillMap.
            if (SkillIdMap.TryGetValue(skillId, out var skill))
            {
                // Returns the same Skill instance that sits in its hero's list in SkillMap, so
                // changes made to it also show up through GetHeroSkills.
                return skill;
            }

            // Returned for any Id absent from the table, such as 0, 16 or 107, and for every Id
            // missed if Init stopped partway through filling the index. Callers must handle null.
            return null;
        }
        
    }
}
