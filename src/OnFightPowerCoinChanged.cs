/*
 * Routes fight-power change events to the main status bar. An Offset of zero refreshes the shown
 * value; any other Offset is passed on as the change amount.
 */
namespace Hotfix
{
    /// <summary>
    /// 战力改变处理者
    /// </summary>
    public class OnFightPowerCoinChanged : AEvent<AppEvent.Main.FightPowerCoinChanged>
    {
        protected override void Run(AppEvent.Main.FightPowerCoinChanged a)
        {
            if (a.Offset == 0)
            {
                App.Scene.GetComponent<Main>().GetComponent<MainUI>().UpdateFightPower();
            }
            else
            {
                App.Scene.GetComponent<Main>().GetComponent<MainUI>().FightPowerChanged(a.Offset);
            }
        }
    }
}
