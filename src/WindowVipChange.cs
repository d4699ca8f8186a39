/*
 * Job-change pop-up for the higher VIP tier. Each of the eight buttons maps to a fixed HeroType
 * and calls the VIP change API directly. Unlike the ordinary job-change window, it runs no skill
 * check and asks for no confirmation. A non-null reply is broadcast as HeroTypeChange and closes
 * the window; a null reply leaves it open.
 */
using Model;
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// 职业转换(高级VIP)
    /// </summary>
    public class WindowVipChange : PopUpWindow
    {
        public override void Awake()
        {
            LoadRes("UI/Main/Hero/UIPop_VipChange.prefab");

            // Button order fixes the job mapping, from ButtonChange1 as Knight to ButtonChange8 as
            // Monk.
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange1").onClick, () => Change(HeroType.Knight));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange2").onClick, () => Change(HeroType.Crusader));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange3").onClick, () => Change(HeroType.Assassin));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange4").onClick, () => Change(HeroType.Rogue));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange5").onClick, () => Change(HeroType.Wizard));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange6").onClick, () => Change(HeroType.Sage));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange7").onClick, () => Change(HeroType.Priest));
            UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonChange8").onClick, () => Change(HeroType.Monk));
        }

        private void Change(HeroType type)
        {
            ChangeAsync(type).Coroutine();
        }

        private async XVoid ChangeAsync(HeroType heroType)
        {
            var data = await ApiHero.VipChangeHeroType(heroType);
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
