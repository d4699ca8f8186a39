/*
 * Owns one fight's process and effect components and numbers the units of a round. Once the
 * process stops, it hands the round's end to FightManager by round type. Awake expects the parent
 * Main to already carry a UnitsUI.
 */
using Hotfix.Dto;
using UnityEngine;

namespace Hotfix
{
    public class Fight : Entity
    {
        public FightProcessComponent ProcessComponent;
        public FightEffectComponent EffectComponent;
        public ClientRoundInfo RoundInfo;

        public void Awake()
        {
            ProcessComponent = AddComponent<FightProcessComponent>();
            EffectComponent = AddComponent<FightEffectComponent>();
            // The effect component looks units up in this card map by the same UnitIds that
            // LoadFight assigns.
            var unitCards = GetParent<Main>().GetComponent<UnitsUI>().UnitCards;
            EffectComponent.InitUnits(unitCards);
        }

        public void LoadFight(ClientRoundInfo info)
        {
            RoundInfo = info;
            // Ids run on from the left side into the right: 3 left and 2 right units get 0, 1, 2
            // and then 3, 4.
            var index = 0;
            // 确定UnitId
            foreach (var item in info.LeftUnits)
            {
                item.UnitId = index++;
                item.IsOnLeft = true;
            }
            foreach (var item in info.RightUnits)
            {
                item.UnitId = index++;
                item.IsOnLeft = false;
            }
            // 加载战斗回合
            EffectComponent.LoadRound(info);
            ProcessComponent.Load(info);
        }

        public void Start()
        {
            ProcessComponent.Start();
        }

        public void RoundEnd()
        {
            FightManager.EndFight(RoundInfo.RoundType);
        }
    }
}
