/*
 * Declares string keys used to name effects, and forwards each Fight entity's awake event to
 * Fight.Awake.
 */
using Hotfix.AppEvent;
using Hotfix.Dto;
using Model;
using UnityEngine;

namespace Hotfix
{
    public class EffectKey
    {
        public const string LevelUp = "lvup";
        public const string Success = "success";
        public const string Failed = "failed";
        public const string Dead = "dead";
        public const string Reward = "reward";

        public const string SkillDesc = "skilldesc";

        public const string S201E = "s201e";
        public const string S202E = "s202e";
        public const string S203E = "s203e";
        public const string S501E = "s501e";
    }

    /// <summary>
    /// Passes no argument beyond the Fight itself, unlike the UI awake system that also passes a
    /// GameObject.
    /// </summary>
    [ObjectSystem]
    public class FightAwakeSystem : AwakeSystem<Fight>
    {
        public override void Awake(Fight self)
        {
            self.Awake();
        }
    }
}
