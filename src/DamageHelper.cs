/*
 * Resolves one attack between two RoundUnits. TryAtk first spends a Crusader HP-burn charge, then
 * draws Random100 for the luck dodge and the hit dodge, and then for a critical only when it
 * reaches that branch. Outgoing damage is negative, and GenDmgs turns it into one or two equal
 * hits depending on hero type. GetDamage supplies the atk-versus-def formula, and GetFinalDmg then
 * applies the defender's reduce and double-damage statuses.
 */
using System.Collections.Generic;
using Hotfix.Dto;
using Model;

namespace Hotfix
{
    /// <summary>
    /// 伤害计算工具
    /// </summary>
    public static class DamageHelper
    {
        /// <summary>
        /// Tells the caller which branch TryAtk took; Common also covers the Crusader HP-burn hit.
        /// </summary>
        public enum AtkResult
        {
            /// <summary>
            /// 普通
            /// </summary>
            Common,
            
            /// <summary>
            /// 被幸运闪避
            /// </summary>
            LukFlee,
            
            /// <summary>
            /// 被命中闪避
            /// </summary>
            Flee,
            
            /// <summary>
            /// 暴击
            /// </summary>
            Cri,
        }
        
        /// <summary>
        /// True only for a Crusader whose CrusaderHpBurn status has IntValue above 0; otherwise the
        /// out value is null.
        /// </summary>
        private static bool CheckCrusaderHpBurn(RoundUnit from,
            out RoundStatusValue crusadeValue)
        {
            crusadeValue = null;
            if (from.HeroType == HeroType.Crusader &&
                UnitEx.HasRoundStatus(from, RoundStatusType.CrusaderHpBurn))
            {
                RoundStatusValue backedValue = UnitEx.GetRoundStatus(from, RoundStatusType.CrusaderHpBurn);
                if (backedValue.IntValue > 0)
                {
                    crusadeValue = backedValue;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false with dmgs null when either dodge succeeds. Otherwise it returns true with
        /// dmgs holding negative values. The random draws happen in a fixed order, so reordering
        /// the checks changes which number each check consumes.
        /// </summary>
        public static bool TryAtk(RoundUnit from, RoundUnit to, FightRandom random, out List<long> dmgs, out AtkResult atkResult)
        {
            dmgs = null;
            //攻击前置逻辑
            if (CheckCrusaderHpBurn(from, out RoundStatusValue crusadeValue))
            {
                // 扣除剩余攻击次数
                crusadeValue.IntValue--;
                // The charge is spent before the dodge checks, so a dodged attack still uses one
                // up. The status object is kept in crusadeValue even after it is removed.
                if (crusadeValue.IntValue <= 0)
                {
                    // 清理状态
                    UnitEx.RemoveRoundStatus(from, RoundStatusType.CrusaderHpBurn);
                }
            }
            
            //被幸运闪避
            if (UnitEx.IsLukFlee(to, random.Random100()))
            {
                atkResult = AtkResult.LukFlee;
                return false;
            }

            //被命中闪避
            if (UnitEx.IsFlee(to, UnitEx.GetTotalHit(from), random.Random100()))
            {
                atkResult = AtkResult.Flee;
                return false;
            }
            
            // Burn damage replaces both the critical check and defence. For example, FullHp 1000
            // with Value 10 gives 100, which GetDamage keeps and which becomes -100.
            if (crusadeValue != null)
            {
                // 按HP百分比计算伤害
                long fDmg = (long) (from.FullHp * (crusadeValue.Value / 100d));
                if (fDmg < 0)
                {
                    // Only a negative result is raised to 1 here; 0 reaches GetDamage, which
                    // floors it to 1.
                    fDmg = 1;
                }
                fDmg= GetDamage(fDmg, UnitEx.GetTotalHeroDamage(from), UnitEx.GetTotalHeroReduce(to));
                fDmg = -fDmg;
                atkResult = AtkResult.Common;
                GenDmgs(from, fDmg, out dmgs);
                return true;
            }
            
            long baseAtk = UnitEx.GetTotalAtk(from);
            
            //本次暴击
            if (UnitEx.IsCri(from, UnitEx.GetTotalLuk(to), random.Random100()))
            {
                // A critical ignores defence. For example, atk 500 with CriDmg 150 gives 750, sent
                // as -750.
                atkResult = AtkResult.Cri;
                double criRate = UnitEx.GetCriDmg(from) / 100d;
                long cridmg = (long) (baseAtk * criRate);
                if (cridmg <= 0) cridmg = 1;
                cridmg = -cridmg;
                GenDmgs(from, cridmg, out dmgs);
                return true;
            }
            
            //本次普通攻击
            atkResult = AtkResult.Common;
            long def = UnitEx.GetTotalDef(to);
            // For example, atk 100 and def 100 give 100*100/200 = 50, so the hit is -50.
            long dmg = GetDamage(baseAtk, def, UnitEx.GetTotalHeroDamage(from), UnitEx.GetTotalHeroReduce(to));
            if (dmg <= 0) dmg = 1;
            dmg = -dmg;
            GenDmgs(from, dmg, out dmgs);
            return true;
        }
        
        /// <summary>
        /// 伤害公式
        /// </summary>
        public static long GetDamage(long atk, long def, long dmgAdded, long dmgReduce)
        {
            // Uses long arithmetic throughout, with the division done before conversion to double.
            // Callers must keep atk + def nonzero.
            double tempDmg = atk * atk / (atk + def);
            
            // Above 100,000,000 both values are scaled down by 10,000,000, computed in double and
            // scaled back. For example, atk 200,000,000 with def 0 gives 20*20/20, times
            // 10,000,000, which is 200,000,000.
            if (atk > 100000000) //溢出处理
            {
                double atkTemp = atk / 10000000d;
                double defTemp = def / 10000000d;
                tempDmg = atkTemp * atkTemp / (atkTemp + defTemp) * 10000000;
            }
            
            long dmg = (long) tempDmg;
            
            if (dmg <= 0) dmg = 1;

            if (dmgAdded + dmgReduce == 0)
            {
                return dmg;
            }
            // The three-argument overload, as written, only reapplies the floor of 1, so both
            // return paths give the same value.
            return GetDamage(dmg, dmgAdded, dmgReduce);
        }
        
        public static long GetDamage(long dmg, long dmgAdded, long dmgReduce)
        {
            if (dmg <= 0) dmg = 1;
            return dmg;
        }
        
        /// <summary>
        /// Only negative values are changed. For example, -200 with FinalDmgReduce 30 becomes -140,
        /// and PriestDoubleDmg Value 2 then makes it -280.
        /// </summary>
        public static long GetFinalDmg(long dmg, RoundUnit from, RoundUnit to)
        {
            // Heals (positive values) pass unchanged.
            if (dmg >= 0)
            {
                return dmg;
            }
            if (UnitEx.HasRoundStatus(to, RoundStatusType.FinalDmgReduce))
            {
                RoundStatusValue backedValue = UnitEx.GetRoundStatus(to, RoundStatusType.FinalDmgReduce);
                double rate = backedValue.Value / 100d;
                // A rate at or above 100 percent would zero the hit, so it is capped, and the
                // result below is forced to -1.
                if (rate > 1)
                {
                    rate = 1;
                }

                dmg = (long) (dmg * (1 - rate));
                if (dmg >= 0)
                {
                    dmg = -1;
                }
            }
            
            if (UnitEx.HasRoundStatus(to, RoundStatusType.PriestDoubleDmg))
            {
                RoundStatusValue backedValue = UnitEx.GetRoundStatus(to, RoundStatusType.PriestDoubleDmg);
                dmg *= backedValue.Value;
            }

            return dmg;
        }

        /// <summary>
        /// Each entry carries the same value. A Knight with KnightDoubleAtk and both archer types
        /// get two entries; every other case gets one.
        /// </summary>
        private static void GenDmgs(RoundUnit unit, long dmg, out List<long> dmgs)
        {
            dmgs = new List<long>();
            switch (unit.HeroType)
            {
                case HeroType.Knight:
                    if (UnitEx.HasRoundStatus(unit, RoundStatusType.KnightDoubleAtk))
                    {
                        dmgs.Add(dmg);
                        dmgs.Add(dmg);
                    }
                    else
                    {
                        dmgs.Add(dmg);
                    }

                    break;
                case HeroType.BlueArcher:
                case HeroType.RedArcher:
                    dmgs.Add(dmg);
                    dmgs.Add(dmg);
                    break;
                default:
                    dmgs.Add(dmg);
                    break;
            }
        }
    }
}
