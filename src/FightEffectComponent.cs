/*
 * Shows all visual feedback of a fight. Awake preloads number and effect prefabs into NumPool and
 * EffectPool, and LoadRound adds each owned skill's prefab. FightProcessComponent then calls the
 * event methods, which take pooled objects and attach them through EffectUI over a unit's card or
 * at the fight area centre. Units are found by UnitId in the dictionary passed to InitUnits, so
 * InitUnits must run before any per-unit effect. The static Instance lets FightManager show win
 * and lose effects.
 */
using Model;
using UnityEngine.UI;
using Hotfix.Dto;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

namespace Hotfix
{
    /// <summary>
    /// Forwards the framework's awake call to FightEffectComponent.Awake.
    /// </summary>
    public class FightEffectComponentAwakeSystem : AwakeSystem<FightEffectComponent>
    {
        public override void Awake(FightEffectComponent self)
        {
            self.Awake();
        }
    }

    public class FightEffectComponent : Entity
    {
        /// <summary>
        /// Set in Awake, so it refers to the most recently awakened component.
        /// </summary>
        public static FightEffectComponent Instance;
        /// <summary>
        /// Holds every prefab path loaded through InitEffect or InitNumber, including repeats.
        /// UnloadSkill removes one entry at a time.
        /// </summary>
        List<string> effectKeys = new List<string>();
        /// <summary>
        /// Holds the skill keys already loaded by LoadSkill, so each skill prefab loads only once.
        /// </summary>
        List<string> skillEffectKeys = new List<string>();

        public void Awake()
        {
            Instance = this;

            // 特效资源
            InitNumber(0, "UI/Fight/Num/TextNumAdd.prefab");
            // Number types 0 to 4 must match the keys NumPool.NewNumber picks: 0 for non-negative
            // values, 1 and 2 for other-side damage, 3 and 4 for own-side damage, where the even
            // ones are critical.
            InitNumber(1, "UI/Fight/Num/TextNumRed.prefab");
            InitNumber(2, "UI/Fight/Num/TextNumRedC.prefab");
            InitNumber(3, "UI/Fight/Num/TextNumRedSelf.prefab");
            InitNumber(4, "UI/Fight/Num/TextNumRedCSelf.prefab");

            // Each key resolves through im to "UI/Effects/key/key.prefab" and is pooled under its
            // lower-cased file name. For example, "lvup" becomes key "lvup".
            im("lvup");
            im("success");
            im("failed");
            im("dead");
            im("reward");
            im("skilldesc");
            im("s201e");
            im("s202e");
            im("s203e");
            im("s501e");

            // These prefabs live outside UI/Effects, so they are loaded by full path. They are
            // pooled as "flee" and "lukflee", the keys Flee and LukFlee ask for.
            InitEffect("UI/Fight/Num/flee.prefab");
            InitEffect("UI/Fight/Num/lukflee.prefab");

            InitEffect("UI/Fight/Num/cri.prefab");
            im("atk0");
            im("atk1");

            im("s203e");

            im("stun");
        }

        Dictionary<int, FightUnit> units;
        /// <summary>
        /// The dictionary reference itself is kept, so entries added to that map later are visible
        /// here too.
        /// </summary>
        public void InitUnits(Dictionary<int, FightUnit> fightUnits)
        {
            units = fightUnits;
        }

        #region 技能加载/卸载
        /// <summary>
        /// Loads the effect prefab of every skill on both sides. Slots with SkillId 0 are skipped,
        /// and skills shared by several units load once through LoadSkill.
        /// </summary>
        public void LoadRound(ClientRoundInfo info)
        {
            foreach (var unit in info.LeftUnits)
            {
                foreach (var roundSkill in unit.OwnSkills)
                {
                    if (roundSkill.SkillId != 0)
                    {
                        var configSkill = roundSkill.GetConfigSkill();
                        LoadSkill(configSkill.Key);
                    }
                }
            }
            foreach (var unit in info.RightUnits)
            {
                foreach (var roundSkill in unit.OwnSkills)
                {
                    if (roundSkill.SkillId != 0)
                    {
                        var configSkill = roundSkill.GetConfigSkill();
                        LoadSkill(configSkill.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first request for a key loads its prefab. The pool key is the lower-cased file
        /// name, that is the lower-cased skillKey.
        /// </summary>
        public void LoadSkill(string skillKey)
        {
            if (!skillEffectKeys.Contains(skillKey))
            {
                skillEffectKeys.Add(skillKey);
                InitEffect("UI/Effects/" + skillKey + "/" + skillKey + ".prefab");
            }
        }

        /// <summary>
        /// Releases the prefab resource and forgets the key, so a later LoadSkill loads it again.
        /// </summary>
        public void UnloadSkill(string skillKey)
        {
            App.Res.UnloadRes("UI/Effects/" + skillKey + "/" + skillKey + ".prefab");
            skillEffectKeys.Remove(skillKey);
            effectKeys.Remove("UI/Effects/" + skillKey + "/" + skillKey + ".prefab");
        }
        #endregion

        #region 逻辑控制
        /// <summary>
        /// Zero damage shows nothing. Negative values show as red numbers and non-negative ones as
        /// "+" numbers. IsOnLeft is passed as the "self" flag, so left units get the Self number
        /// styles.
        /// </summary>
        public void Injured(RoundUnit unit, long dmg, bool isCri)
        {
            if (dmg == 0)
            {
                return;
            }
            var dmgFont = NumPool.Instance.NewNumber(dmg, isCri, unit.IsOnLeft);
            var dmgTrans = dmgFont.RectTransform();
            var uiComp = EffectUI.Instance;
            uiComp.AddChild(dmgTrans, GetUnitTrans(unit.UnitId), true);
        }

        /// <summary>
        /// Starts the timed sequence without waiting for it and returns at once.
        /// </summary>
        public void Injured(RoundUnit unit, List<long> dmgs, bool isCri, int intervalMs)
        {
            InjuredAsync(unit, dmgs, isCri, intervalMs).Coroutine();
        }

        /// <summary>
        /// Shows one number per hit with intervalMs between hits and no wait after the last. Three
        /// hits at 200 ms appear at 0, 200 and 400 ms. Zeros are not filtered here, so a 0 shows as
        /// "+0".
        /// </summary>
        private async XVoid InjuredAsync(RoundUnit unit, List<long> dmgs, bool isCri, int intervalMs)
        {
            for (int i = 0; i < dmgs.Count; i++)
            {
                var dmg = dmgs[i];
                var dmgFont = NumPool.Instance.NewNumber(dmg, isCri, unit.IsOnLeft);
                var dmgTrans = dmgFont.RectTransform();
                var uiComp = EffectUI.Instance;
                uiComp.AddChild(dmgTrans, GetUnitTrans(unit.UnitId), true);
                if (i < dmgs.Count - 1)
                {
                    await TimerComponent.Instance.WaitAsync(intervalMs);
                }
            }
        }

        /// <summary>
        /// 影响回合内行为状态
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="statusType"></param>
        public void AffectRoundStatus(RoundUnit unit, RoundStatusType statusType)
        {
            // Only these three statuses have a visual; any other status shows nothing. The reflect
            // effect is raised 50 units and the shield effect moved 20 units left.
            switch (statusType)
            {
                case RoundStatusType.CrusaderDef:
                    var embr = EffectPool.Instance.New("s201e");
                    EffectUI.Instance.AddChild(embr.RectTransform(), GetUnitTrans(unit.UnitId), true);
                    break;
                case RoundStatusType.CrusaderReflect:
                    var bzjh = EffectPool.Instance.New("s202e");
                    EffectUI.Instance.AddChild(bzjh.RectTransform(), GetUnitTrans(unit.UnitId), true);
                    bzjh.RectTransform().anchoredPosition += new Vector2(0, 50);
                    break;
                case RoundStatusType.WizardShield:
                    var bzzc = EffectPool.Instance.New("s501e");
                    EffectUI.Instance.AddChild(bzzc.RectTransform(), GetUnitTrans(unit.UnitId), true);
                    bzzc.RectTransform().anchoredPosition += new Vector2(-20, 0);
                    break;
            }
        }

        /// <summary>
        /// Places the skill's effect in one of three ways: once at the fight area centre, once on
        /// each affected unit, or once on the caster. For a right-side caster the effect is
        /// mirrored by negating its x scale, and the x part of UIOffset is negated too. An offset
        /// of (30, 10) then moves the effect by (-30, 10).
        /// </summary>
        public void UseSkill(E_SkillSpawn spawn)
        {
            var configSkill = ConfigSkill.GetHeroSkill(spawn.Skill.SkillId);
            if (configSkill.EffectShowOnEnemy)
            {
                if (configSkill.EffectOnlyOneCenter)
                {
                    var bzzc = EffectPool.Instance.New(configSkill.Key);
                    var bzzcTrans = bzzc.RectTransform();
                    EffectUI.Instance.AddToFightAreaCenter(bzzcTrans, true);
                    if (!spawn.SpawnUnit.IsOnLeft)
                    {
                        bzzcTrans.SetLocalScaleX(-bzzcTrans.localScale.x);
                        var pos = bzzcTrans.anchoredPosition;
                        pos.x -= configSkill.UIOffset.x;
                        pos.y += configSkill.UIOffset.y;
                        bzzcTrans.anchoredPosition = pos;
                    }
                    else
                    {
                        bzzcTrans.anchoredPosition += configSkill.UIOffset;
                    }
                }
                else
                {
                    // Each affected unit gets its own pooled instance, placed on its card.
                    foreach (var unit in spawn.AffectUnits)
                    {
                        var bzzc = EffectPool.Instance.New(configSkill.Key);
                        var bzzcTrans = bzzc.RectTransform();
                        EffectUI.Instance.AddChild(bzzcTrans, GetUnitTrans(unit.UnitId), false);
                        if (!spawn.SpawnUnit.IsOnLeft)
                        {
                            bzzcTrans.SetLocalScaleX(-bzzcTrans.localScale.x);
                            var pos = bzzcTrans.anchoredPosition;
                            pos.x -= configSkill.UIOffset.x;
                            pos.y += configSkill.UIOffset.y;
                            bzzcTrans.anchoredPosition = pos;
                        }
                        else
                        {
                            bzzcTrans.anchoredPosition += configSkill.UIOffset;
                        }
                    }
                }
            }
            else
            {
                var bzzc = EffectPool.Instance.New(configSkill.Key);
                var bzzcTrans = bzzc.RectTransform();
                EffectUI.Instance.AddChild(bzzcTrans, GetUnitTrans(spawn.SpawnUnit.UnitId), false);
                if (!spawn.SpawnUnit.IsOnLeft)
                {
                    bzzcTrans.SetLocalScaleX(-bzzcTrans.localScale.x);
                    var pos = bzzcTrans.anchoredPosition;
                    pos.x -= configSkill.UIOffset.x;
                    pos.y += configSkill.UIOffset.y;
                    bzzcTrans.anchoredPosition = pos;
                }
                else
                {
                    bzzcTrans.anchoredPosition += configSkill.UIOffset;
                }
            }
        }

        /// <summary>
        /// Shows the configured skill name 100 units above the given unit's card, using the pooled
        /// "skilldesc" object's "Text" child.
        /// </summary>
        public void SkillDesc(int skillId, int unitId)
        {
            var effect = EffectPool.Instance.New("skilldesc");
            var configSkill = ConfigSkill.GetHeroSkill(skillId);
            var text = effect.GetRefComponent<Text>("Text");
            text.text = configSkill.Name;
            var skillDescTrans = effect.RectTransform();
            EffectUI.Instance.AddChild(skillDescTrans, GetUnitTrans(unitId), true);
            skillDescTrans.anchoredPosition += new Vector2(0, 100);
        }

        /// <summary>
        /// Places the effect at the fight area centre, then shifts it by anchorOffset.
        /// </summary>
        public void CommonEffect(string key, Vector2 anchorOffset)
        {
            var bzlvup = EffectPool.Instance.New(key);
            EffectUI.Instance.AddToFightAreaCenter(bzlvup.RectTransform(), true);
            bzlvup.RectTransform().anchoredPosition += anchorOffset;
        }

        public void Cri(int unitId)
        {
            var effect = EffectPool.Instance.New("cri");
            EffectUI.Instance.AddChild(effect.RectTransform(), GetUnitTrans(unitId), true);
            // The integer Random.Range excludes its upper bound, so the jitter is -50 to 49 on
            // each axis.
            effect.RectTransform().anchoredPosition += new Vector2(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50));
        }

        public void Flee(int unitId)
        {
            var effect = EffectPool.Instance.New("flee");
            EffectUI.Instance.AddChild(effect.RectTransform(), GetUnitTrans(unitId), true);
            effect.RectTransform().anchoredPosition += new Vector2(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50));
        }

        public void LukFlee(int unitId)
        {
            var effect = EffectPool.Instance.New("lukflee");
            EffectUI.Instance.AddChild(effect.RectTransform(), GetUnitTrans(unitId), true);
            effect.RectTransform().anchoredPosition += new Vector2(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50));
        }
        #endregion

        #region 初始化
        /// <summary>
        /// Records the path, loads the prefab and registers it as the pool source under the
        /// lower-cased file name. For example, "UI/Fight/Num/cri.prefab" becomes "cri".
        /// </summary>
        public void InitEffect(string src)
        {
            effectKeys.Add(src);
            var srcObj = App.Res.LoadResAtPath<GameObject>(src);
            EffectPool.Instance.SetSrouceObj(Path.GetFileNameWithoutExtension(src).ToLower(), srcObj);
        }
        /// <summary>
        /// Registers the number prefab under its integer type, the key NumPool.NewNumber later
        /// selects.
        /// </summary>
        public void InitNumber(int type, string src)
        {
            effectKeys.Add(src);
            var srcObj = App.Res.LoadResAtPath<GameObject>(src);
            NumPool.Instance.SetSrouceObj(type, srcObj);
        }
        /// <summary>
        /// Builds the "UI/Effects/key/key.prefab" path used for named effects.
        /// </summary>
        private void im(string key)
        {
            InitEffect("UI/Effects/" + key + "/" + key + ".prefab");
        }
        #endregion

        #region 特定逻辑
        /// <summary>
        /// Picks the attack visual by hero type. A Crusader with a positive CrusaderHpBurn value
        /// uses "s203e", otherwise "atk0". Wizard, Assassin and Archer use "atk1", and all other
        /// types use "atk0". Right-side units get the mirrored version.
        /// </summary>
        public void UnitAtk(RoundUnit unit)
        {
            string atkKey = null;
            var type = unit.HeroType;
            switch (type)
            {
                case HeroType.Crusader:
                    if (IsCrusaderHpBurn(unit))
                    {
                        atkKey = "s203e";
                    }
                    else
                    {
                        atkKey = "atk0";
                    }
                    break;
                case HeroType.Wizard:
                case HeroType.Assassin:
                case HeroType.Archer:
                    atkKey = "atk1";
                    break;
                default:
                    atkKey = "atk0";
                    break;
            }
            Atk(atkKey, unit.UnitId, !unit.IsOnLeft);
        }

        /// <summary>
        /// Returns true only when the status exists and its IntValue is above zero.
        /// </summary>
        private bool IsCrusaderHpBurn(RoundUnit unit)
        {
            if (unit.HasRoundStatus(RoundStatusType.CrusaderHpBurn))
            {
                var value = unit.GetRoundStatus(RoundStatusType.CrusaderHpBurn);
                return value.IntValue > 0;
            }
            return false;
        }

        private void Atk(string atkKey, int unitId, bool isRight)
        {
            var atk = EffectPool.Instance.New(atkKey);
            var atkTrans = atk.RectTransform();
            EffectUI.Instance.AddChild(atkTrans, GetUnitTrans(unitId), false);
            if (isRight)
            {
                atkTrans.SetLocalScaleX(-atkTrans.localScale.x);
            }
        }

        /// <summary>
        /// An id missing from the units map shows no death effect.
        /// </summary>
        public void UnitDead(int unitId)
        {
            if (units.ContainsKey(unitId))
            {
                var dead = EffectPool.Instance.New("dead");
                EffectUI.Instance.AddChild(dead.RectTransform(), GetUnitTrans(unitId), true);
            }
        }

        public void LevelUp()
        {
            CommonEffect("lvup", new Vector2(0, 200));
        }

        public void Win()
        {
            CommonEffect("success", new Vector2(0, 200));
        }

        public void Lose()
        {
            CommonEffect("failed", new Vector2(0, 200));
        }
        #endregion

        #region 特殊
        /// <summary>
        /// Returns the card container for a known id and null otherwise. Callers pass the null
        /// straight to EffectUI.AddChild.
        /// </summary>
        private RectTransform GetUnitTrans(int unitId)
        {
            if (units.TryGetValue(unitId, out var unit))
            {
                return unit.CardContainer;
            }
            return null;
        }

        /// <summary>
        /// Returns null for an unknown id, yet FightProcessComponent calls UpdateHp and Dead on the
        /// result directly.
        /// </summary>
        public FightUnit GetUnit(int unitId)
        {
            if (units.TryGetValue(unitId, out var unit))
            {
                return unit;
            }
            return null;
        }
        #endregion
    }
}
