/*
 * Job-change pop-up. Each of eight buttons passes its index, 1 to 8, to OnChange. OnChange checks
 * on the client that every skill the target job requires is learned and at max level. If any is
 * not, it shows a tip; otherwise it asks for confirmation before ChangeAsync calls the server. A
 * non-null reply is broadcast as HeroTypeChange and closes the window.
 */
using Model;
using Hotfix.Dto;
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// 职业转换
    /// </summary>
    public class WindowChangeHero : PopUpWindow
    {
        public override void Awake()
        {
            LoadRes("UI/Main/Hero/UIPop_ChangeHero.prefab");

            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange1").onClick, () => OnChange(1));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange2").onClick, () => OnChange(2));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange3").onClick, () => OnChange(3));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange4").onClick, () => OnChange(4));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange5").onClick, () => OnChange(5));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange6").onClick, () => OnChange(6));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange7").onClick, () => OnChange(7));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange8").onClick, () => OnChange(8));
        }

        private void OnChange(int type)
        {
            // The same index 1 to 8 gives the required skills, the display name and the HeroType.
            var requires = SkillsNumbericHelper.GetRequireSKillByChange(type);
            var heroName = SkillsNumbericHelper.GetHeroNameByChange(type);
            var heorType = SkillsNumbericHelper.GetHeroTypeByType(type);

            var heroSkills = Data.Skills;
            var has = true;
            // Stops at the first required skill that is missing or below SkillMaxLevel. An empty
            // requirement list passes.
            foreach (var skillType in requires)
            {
                if (heroSkills.TryGetSkill(skillType, out var clientSkill))
                {
                    if (clientSkill.Lv < NumbericHelper.SkillMaxLevel)
                    {
                        has = false;
                        break;
                    }
                }
                else
                {
                    has = false;
                    break;
                }
            }

            if (!has)
            {
                Tip.Show($"转职{heroName}所需技能等级不满足");
                return;
            }
            
            // Only the confirm callback sends the request. The cancel callback does nothing and
            // leaves this window open.
            Alert.Show($"确认要转职为<color=#038CE6>{heroName}</color>?", () =>
            {
                ChangeAsync(heorType).Coroutine();
            }, () =>
            {

            });
        }

        private async XVoid ChangeAsync(HeroType heroType)
        {
            var data = await ApiHero.ChangeHeroType(heroType);
            // A null reply dispatches no event and leaves the window open.
            if (data != null)
            {
                App.EventSystem.Dispatch(new AppEvent.Hero.HeroTypeChange()
                {
                    Data = data
                });
                Remove();
            }
        }
    }
}
