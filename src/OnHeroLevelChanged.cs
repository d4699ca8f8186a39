/*
 * When the hero's level changes, refreshes the experience display and then every point display of
 * the hero tab's status panel, reached through Main, UIHero and UIHeroStatus.
 */
namespace Hotfix
{
    /// <summary>
    /// 英雄升级处理者
    /// </summary>
    public class OnHeroLevelChanged : AEvent<AppEvent.Main.HeroLevelChanged>
    {
        protected override void Run(AppEvent.Main.HeroLevelChanged a)
        {
            App.Scene.GetComponent<Main>().GetComponent<UIHero>().GetComponent<UIHeroStatus>().GetComponent<UIHeroStatusLevel>().UpdateExp();
            App.Scene.GetComponent<Main>().GetComponent<UIHero>().GetComponent<UIHeroStatus>().GetComponent<UIHeroStatusPoints>().UpdateAll();
        }
    }
}
