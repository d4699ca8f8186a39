/*
 * Shows the hero's derived combat stats in three columns. The base values come from Data.Hero. The
 * bonus values are computed as total minus base on the hero's round unit. A preview column shows
 * how a draft status allocation would change each base stat. UpdateAll is driven by the sibling
 * UIHeroStatusPoints under the same UIHeroStatus parent, and it calls back into that sibling to
 * fill the per-status extra values. UpdateTempStatusAdd receives that sibling's six-element draft
 * array. Awake must run first, because every update writes to the Text references it binds.
 */
using Hotfix.Dto;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// Its fields are only UI references, so every displayed number is recomputed from Data.Hero on
    /// each update.
    /// </summary>
    public class UIHeroStatusDetail : UIEntity
    {
        #region base
        /// <summary>
        /// Base column: each stat has a value label and an Added label. The Added labels are
        /// written only by UpdateTempStatusAdd and show the draft preview.
        /// </summary>
        private Text textBaseHp;
        private Text textBaseHpAdded;
        private Text textBaseAtkSpd;
        private Text textBaseAtkSpdAdded;
        private Text textBaseAtk;
        private Text textBaseAtkAdded;
        private Text textBaseDef;
        private Text textBaseDefAdded;
        private Text textBaseMatk;
        private Text textBaseMatkAdded;
        private Text textBaseMdef;
        private Text textBaseMdefAdded;
        private Text textBaseHit;
        private Text textBaseHitAdded;
        private Text textBaseFlee;
        private Text textBaseFleeAdded;
        private Text textBaseCri;
        private Text textBaseCriAdded;
        private Text textBaseLukflee;
        private Text textBaseLukfleeAdded;
        /// <summary>
        /// Skill cooldown label; it has no preview label and is filled only by UpdateAll.
        /// </summary>
        private Text textHoerCD;
        #endregion

        #region bonus
        /// <summary>
        /// Bonus column, filled by UpdateAll. Most labels show total minus base from the hero's
        /// round unit. The last three show percentages read directly from the unit.
        /// </summary>
        private Text textBonusHp;
        private Text textBonusAtkSpd;
        private Text textBonusAtk;
        private Text textBonusDef;
        private Text textBonusMatk;
        private Text textBonusMdef;
        private Text textBonusHit;
        private Text textBonusFlee;
        private Text textBonusCri;
        private Text textBonusLuckflee;
        private Text textCriDmg;
        private Text textHeroDmg;
        private Text textHeroReduce;
        #endregion
        
        /// <summary>
        /// Binds every label by its reference name on the given object and wires the info button.
        /// It must run before UpdateAll or UpdateTempStatusAdd, which write to these fields without
        /// null checks.
        /// </summary>
        public void Awake(GameObject go)
        {
            gameObject = go;
            #region base
            textBaseHp = UIHelper.GetRefComponent<Text>(gameObject, "TexValueHp");
            textBaseHpAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddHp");
            textBaseAtkSpd = UIHelper.GetRefComponent<Text>(gameObject, "TexValueAtkSpd");
            textBaseAtkSpdAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddAtkSpd");
            textBaseAtk = UIHelper.GetRefComponent<Text>(gameObject, "TexValueAtk");
            textBaseAtkAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddAtk");
            textBaseDef = UIHelper.GetRefComponent<Text>(gameObject, "TexValueDef");
            textBaseDefAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddDef");
            textBaseMatk = UIHelper.GetRefComponent<Text>(gameObject, "TexValueMatk");
            textBaseMatkAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddMatk");
            textBaseMdef = UIHelper.GetRefComponent<Text>(gameObject, "TexValueMdef");
            textBaseMdefAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddMdef");
            textBaseHit = UIHelper.GetRefComponent<Text>(gameObject, "TexValueHit");
            textBaseHitAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddHit");
            textBaseFlee = UIHelper.GetRefComponent<Text>(gameObject, "TexValueFlee");
            textBaseFleeAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddFlee");
            textBaseCri = UIHelper.GetRefComponent<Text>(gameObject, "TexValueCri");
            textBaseCriAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddCri");
            textBaseLukflee = UIHelper.GetRefComponent<Text>(gameObject, "TexValueLukflee");
            textBaseLukfleeAdded = UIHelper.GetRefComponent<Text>(gameObject, "TexAddLukflee");
            textHoerCD = UIHelper.GetRefComponent<Text>(gameObject, "TexValueCD");
            #endregion

            #region bonus
            textBonusHp = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBHp");
            textBonusAtkSpd = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBAtkSpd");
            textBonusAtk = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBAtk");
            textBonusDef = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBDef");
            textBonusMatk = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBMatk");
            textBonusMdef = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBMdef");
            textBonusHit = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBHit");
            textBonusFlee = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBFlee");
            textBonusCri = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBCri");
            textBonusLuckflee = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBLukFlee");
            textCriDmg = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBCriDmg");
            textHeroDmg = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBHeroDmg");
            textHeroReduce = UIHelper.GetRefComponent<Text>(gameObject, "TexValueBHeroReduce");
            #endregion



            // The info button opens a fixed explanation of status points and of each derived stat
            // shown on this panel.
            Button btnInfo = UIHelper.GetRefComponent<Button>(gameObject, "ButtonInfo");
            btnInfo.onClick.Add(() =>
            {
                InfoWindow.Show("属性说明", "等级每升一级会获得属性点，可将属性点分配到任意的属性上\r\n\r\n基础属性：\r\n<color=#038CE6>强壮S</color>：增加物理攻击\r\n<color=#038CE6>灵活A</color>：增加普通攻击速度、普通攻击闪避\r\n<color=#038CE6>体力V</color>：增加生命值、物理防御、魔法防御\r\n<color=#038CE6>智慧I</color>：增加魔法攻击力、魔法防御\r\n<color=#038CE6>敏锐D</color>：增加普通攻击命中，少量攻速，少量攻击\r\n<color=#038CE6>气运L</color>：增加暴击、完全闪避，少量攻击\r\n\r\n关联属性：\r\n<color=#038CE6>生命值</color>：每场战斗的初始生命值\r\n<color=#038CE6>攻击速度</color>：普通攻击的时间间隔\r\n<color=#038CE6>物理攻击</color>：普通攻击与物理技能攻击的伤害值\r\n<color=#038CE6>物理防御</color>：防御普通攻击与物理技能攻击\r\n<color=#038CE6>魔法攻击</color>：魔法技能攻击的伤害值\r\n<color=#038CE6>魔法防御</color>：防御魔法技能攻击\r\n<color=#038CE6>命中</color>：普通攻击的命中；计算公式为：敏锐D加20点\r\n<color=#038CE6>闪避</color>：闪避普通攻击；计算公式为：防御方闪避减去攻击方命中，则为闪避率\r\n<color=#038CE6>暴击</color>：普通攻击的暴击，暴击后的伤害无视物理防御，基础暴击伤害150%；计算公式为：攻击方暴击减于对方气运，则为暴击率\r\n<color=#038CE6>完全闪避</color>：闪避所有伤害\r\n<color=#038CE6>暴击伤害</color>：普通攻击暴击时，额外增加的伤害\r\n<color=#038CE6>英雄伤害</color>：基本伤害减免后额外增加的伤害\r\n<color=#038CE6>英雄免伤</color>：基本伤害减免后额外减少的伤害");
            });
        }

        /// <summary>
        /// Refreshes the base and bonus columns. Base values come straight from the hero's getters.
        /// Bonuses need the hero's round unit, and filling them also refreshes the per-status
        /// extras in the sibling UIHeroStatusPoints. That sibling's UpdateAll calls this method, so
        /// both panels are refreshed together whenever saved statuses change.
        /// </summary>
        public void UpdateAll()
        {
            var hero = Data.Hero;

            // 生命值
            long hp = hero.GetBaseHp();
            textBaseHp.text = hp.ToString();

            //攻击速度
            int atkSpd = hero.GetBaseAtkSpdShow();
            textBaseAtkSpd.text = atkSpd.ToString();

            //物攻
            int atk = hero.GetBaseAtk();
            textBaseAtk.text = atk.ToString();

            //物防
            int def = hero.GetBaseDef();
            textBaseDef.text = def.ToString();

            //魔攻
            (int min, int max) = hero.GetBaseMatk();
            // Magic attack is a range, so this cell shows min-max, e.g. 40-55.
            textBaseMatk.text = $"{min}-{max}";

            //魔防
            int mdef = hero.GetBaseMdef();
            textBaseMdef.text = mdef.ToString();
            
            //命中
            int hit = hero.GetBaseHit();
            textBaseHit.text = hit.ToString();
            
            //闪避
            int flee = hero.GetBaseFlee();
            textBaseFlee.text = flee.ToString();
            
            //暴击
            int cri = hero.GetBaseCri();
            textBaseCri.text = cri.ToString();
            
            //完全闪避
            int lukflee = hero.GetBaseLukFlee();
            // Shown with a percent sign appended, e.g. 7 becomes "7%".
            textBaseLukflee.text = $"{lukflee}%";
            
            //CD
            textHoerCD.text = $"{NumbericHelper.GetSkillCd(hero.HeroType):F1}s";
            

            // 属性加成
            var unit = hero.GetSelfUnit();
            // Finds the sibling status-points panel through the shared UIHeroStatus parent so it
            // can show the per-status extras this unit carries.
            var heroStatus = GetParent<UIHeroStatus>().GetComponent<UIHeroStatusPoints>();
            heroStatus.UpdateStatusAdded(unit);
            // FullHp is set to the level base before GetTotalHp is read. FullHp and CrtHp are then
            // both overwritten with that total, and the bonus subtracts the base from the updated
            // FullHp, e.g. base 1000 and total 1250 show 250.
            unit.FullHp = unit.GetBaseHp(hero.Level);
            long hpTotal = unit.GetTotalHp();
            unit.CrtHp = unit.FullHp = hpTotal;
            long hpAdded = unit.FullHp - unit.GetBaseHp(hero.Level);
            textBonusHp.text = hpAdded.ToString();

            // Each remaining bonus is total minus base on the same unit. A negative result is
            // printed with its minus sign.
            long atkSpdAdded = unit.GetTotalAtkSpd() - unit.GetBaseAtkSpd();
            textBonusAtkSpd.text = atkSpdAdded.ToString();
            long atkAdded = unit.GetTotalAtk() - unit.GetBaseAtk();
            textBonusAtk.text = atkAdded.ToString();
            long defAdded = unit.GetTotalDef() - unit.GetBaseDef();
            textBonusDef.text = defAdded.ToString();

            // Both ends of the magic attack range are differenced separately, e.g. total 60-80
            // over base 40-55 shows "20-25".
            long matkMinAdded = unit.GetTotalMatkMin() - unit.GetBaseMatkMin();
            long matkMaxAdded = unit.GetTotalMatkMax() - unit.GetBaseMatkMax();
            textBonusMatk.text = $"{matkMinAdded}-{matkMaxAdded}";

            long mdefAdded = unit.GetTotalMdef() - unit.GetBaseMdef();
            textBonusMdef.text = mdefAdded.ToString();

            long hitAdded = unit.GetTotalHit() - unit.GetBaseHit();
            textBonusHit.text = hitAdded.ToString();

            long fleeAdded = unit.GetTotalFlee() - unit.GetBaseFlee();
            textBonusFlee.text = fleeAdded.ToString();

            long criAdded = unit.GetTotalCri() - unit.GetBaseCri();
            textBonusCri.text = criAdded.ToString();

            long lukFleeAdded = unit.GetTotalLukFlee() - unit.GetBaseLukFlee();
            textBonusLuckflee.text = lukFleeAdded.ToString();

            // These three are not differences; the unit's values are printed directly with a
            // percent sign.
            textCriDmg.text = $"{unit.GetCriDmg()}%";
            textHeroDmg.text = $"{unit.GetTotalHeroDamage()}%";
            textHeroReduce.text = $"{unit.GetTotalHeroReduce()}%";
        }

        /// <summary>
        /// Previews how the draft allocation in statuses would change each base stat. statuses is
        /// indexed 0 Str, 1 Agi, 2 Vit, 3 Int, 4 Dex, 5 Luk, matching the sibling's draft array,
        /// and it must hold at least six entries. Each formula is applied once to the saved hero
        /// values and once to the draft values, and only the difference is shown.
        /// </summary>
        public void UpdateTempStatusAdd(int[] statuses)
        {
            var hero = Data.Hero;

            // 生命
            long baseFullHp = HeroStatusHelper.GetFullHp(hero.Vit, hero.Level, hero.GetHpTimes(), hero.GetHpFactor());
            // Both calls use the same level, multiplier and factor, so only the Vit change moves
            // the result. The difference is narrowed to int for display.
            long newFullHp = HeroStatusHelper.GetFullHp(statuses[2], hero.Level, hero.GetHpTimes(), hero.GetHpFactor());
            HandleTexOffset(textBaseHpAdded, (int) (newFullHp - baseFullHp));
            
            // 攻击速度
            int baseSpd = HeroStatusHelper.GetAtkSpeed(hero.Agi, hero.Dex);
            // Speed depends on Agi and Dex. The delta is taken between the GetAtkSpdShow forms of
            // the two speeds, not between the raw speeds.
            int newSpd = HeroStatusHelper.GetAtkSpeed(statuses[1], statuses[4]);
            HandleTexOffset(textBaseAtkSpdAdded, HeroStatusHelper.GetAtkSpdShow(newSpd) - HeroStatusHelper.GetAtkSpdShow(baseSpd));

            // 物攻
            int baseAtk = HeroStatusHelper.GetCommonAtk(hero.Str, hero.Dex, hero.Luk);
            int newAtk = HeroStatusHelper.GetCommonAtk(statuses[0], statuses[4], statuses[5]);
            HandleTexOffset(textBaseAtkAdded, newAtk-baseAtk);

            // 物防
            int baseDef = HeroStatusHelper.GetDef(hero.Vit);
            int newDef = HeroStatusHelper.GetDef(statuses[2]);
            HandleTexOffset(textBaseDefAdded, newDef-baseDef);

            // 魔攻
            int baseMatkMin = HeroStatusHelper.GetMatkMin(hero.Int);
            int baseMatkMax = HeroStatusHelper.GetMatkMax(hero.Int);
            int newMatkMin = HeroStatusHelper.GetMatkMin(statuses[3]);
            int newMatkMax = HeroStatusHelper.GetMatkMax(statuses[3]);
            int matkMinOffset = newMatkMin - baseMatkMin;
            int matkMaxOffset = newMatkMax - baseMatkMax;
            // The range label is blank only when both ends are unchanged. Otherwise both ends
            // follow a plus sign, e.g. min +3 and max +5 give "+3-5".
            if (matkMinOffset == 0 && matkMaxOffset == 0)
            {
                textBaseMatkAdded.text = string.Empty;
            }
            else
            {
                textBaseMatkAdded.text = $"+{newMatkMin - baseMatkMin}-{newMatkMax - baseMatkMax}";
            }
            
            // 魔防
            int baseMDef = HeroStatusHelper.GetMDef(hero.Vit, hero.Int);
            int newMDef = HeroStatusHelper.GetMDef(statuses[2], statuses[3]);
            HandleTexOffset(textBaseMdefAdded, newMDef-baseMDef);
            
            // 命中
            int baseHit = HeroStatusHelper.GetHit(hero.Dex);
            int newHit = HeroStatusHelper.GetHit(statuses[4]);
            HandleTexOffset(textBaseHitAdded, newHit-baseHit);
            
            // 闪避
            int baseFlee = HeroStatusHelper.GetFlee(hero.Agi);
            int newFlee = HeroStatusHelper.GetFlee(statuses[1]);
            HandleTexOffset(textBaseFleeAdded, newFlee - baseFlee);

            // 暴击
            int baseCri = HeroStatusHelper.GetCri(hero.Luk);
            int newCri = HeroStatusHelper.GetCri(statuses[5]);
            HandleTexOffset(textBaseCriAdded, newCri-baseCri);
            
            // 完全闪避
            int baseLuk = HeroStatusHelper.GetLukFlee(hero.Luk);
            int newLuk = HeroStatusHelper.GetLukFlee(statuses[5]);
            HandleTexOffset(textBaseLukfleeAdded, newLuk-baseLuk);
        }

        /// <summary>
        /// Writes "+n" for a gain and clears the label for zero or a loss, e.g. 4 gives "+4" while
        /// 0 and -2 both give an empty string.
        /// </summary>
        private static void HandleTexOffset(Text target,int offset)
        {
            target.text = offset <= 0 ? string.Empty : $"+{offset}";
        }
    }
}
