/*
 * Wraps one fighter on the battle board. The awake system passes the round unit and its slot
 * transform to Awake, which adds the card component and keeps the card's RectTransform. UpdateHp
 * and Dead forward to that card.
 */
using Model;
using UnityEngine;

namespace Hotfix
{
    public class FightUnitAwakeSystem : AwakeSystem<FightUnit,Dto.RoundUnit,RectTransform>
    {
        public override void Awake(FightUnit self, Dto.RoundUnit a, RectTransform b)
            => self.Awake(a,b);
    }
    public class FightUnit : Entity
    {
        public RectTransform CardContainer;

        public void Awake(Dto.RoundUnit unit,RectTransform c)
        {
            var card= AddComponent<FightUnitCardComponent, Dto.RoundUnit,RectTransform>(unit, c);
            CardContainer = UObjectHelper.RectTransform(card.GameObject);
        }

        public void UpdateHp()
        {
            GetComponent<FightUnitCardComponent>().HpChanged();
        }

        public void Dead()
        {
            GetComponent<FightUnitCardComponent>().Dead();
        }
    }
}
