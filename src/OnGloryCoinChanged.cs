/*
 * Routes glory change events to the main status bar. An Offset of zero refreshes the shown value;
 * any other Offset is passed on as the change amount.
 */
namespace Hotfix
{
    /// <summary>
    /// 荣誉改变处理者
    /// </summary>
    public class OnGloryCoinChanged : AEvent<AppEvent.Main.GloryCoinChanged>
    {
        protected override void Run(AppEvent.Main.GloryCoinChanged a)
        {
            if (a.Offset == 0)
            {
                App.Scene.GetComponent<Main>().GetComponent<MainUI>().UpdateGlory();
            }
            else
            {
                App.Scene.GetComponent<Main>().GetComponent<MainUI>().GloryChanged(a.Offset);
            }
        }
    }
}
