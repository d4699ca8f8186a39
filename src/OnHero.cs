/*
 * Event handlers that copy hero data from an event payload into Data, refresh the hero UI found
 * under the Main component, and start a default fight when FightManager.TryFight returns true.
 */
using Hotfix.AppEvent.Fight;
using Hotfix.AppEvent.Hero;
using Hotfix.AppEvent.Main;

namespace Hotfix
{
    /// <summary>
    /// 英雄职业变化
    /// </summary>
    public class OnHeroTypeChange : AEvent<HeroTypeChange>
    {
        protected override void Run(HeroTypeChange a)
        {
            Data.Hero.HeroType = a.Data.Type;
            Data.Skills = a.Data.Skill;
            // Data is written before UpdateAll so the panel reads the new type and skills.
            App.Scene.GetComponent<Main>().GetComponent<UIHero>().UpdateAll();

            // DefaultFight is dispatched only after the data and the UI have been updated.
            if (FightManager.TryFight()) App.EventSystem.Dispatch<DefaultFight>();
        }
    }

    /// <summary>
    /// 重置英雄
    /// </summary>
    public class OnHeroReset : AEvent<HeroReset>
    {
        protected override void Run(HeroReset a)
        {
            var h = Data.Hero;
            var i = a.Data;

            h.Str = i.S;
            h.Agi = i.A;
            h.Vit = i.V;
            h.Int = i.I;
            h.Dex = i.D;
            h.Luk = i.L;

            h.Level = i.Lv;
            h.Points = i.P;
            h.Exp = i.Exp;
            h.HeroType = i.T;
            h.ResetProgress = i.Reset;

            // Coin is set before CoinChanged so that listeners read the new amount.
            Data.Player.Coin = i.Coin;
            App.EventSystem.Dispatch<CoinChanged>();

            Data.Skills = a.Data.Skill;
            App.Scene.GetComponent<Main>().GetComponent<UIHero>().UpdateAll();
            // The level panel refreshes only on this event.
            App.EventSystem.Dispatch<HeroLevelChanged>();

            if (FightManager.TryFight()) App.EventSystem.Dispatch<DefaultFight>();
        }
    }
}
