/*
 * Routes diamond change events to the main status bar. An Offset of zero refreshes the shown
 * amount; any other Offset is passed on as the change amount.
 */
namespace Hotfix
{
    /// <summary>
    /// 钻石改变处理者
    /// </summary>
    public class OnMainDiamondChanged : AEvent<AppEvent.Main.DiamondChanged>
    {
        protected override void Run(AppEvent.Main.DiamondChanged a)
        {
            if (a.Offset == 0)
            {
                App.Scene.GetComponent<Main>().GetComponent<MainUI>().UpdateDiamond();
            }
            else
            {
                App.Scene.GetComponent<Main>().GetComponent<MainUI>().DiamondChanged(a.Offset);
            }
        }
    }
}
