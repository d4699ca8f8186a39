/*
 * Routes coin change events to the main status bar. An Offset of zero refreshes the shown amount;
 * any other Offset is passed on as the change amount.
 */
namespace Hotfix
{
    /// <summary>
    /// 金币改变处理者
    /// </summary>
    public class OnMainCoinChanged : AEvent<AppEvent.Main.CoinChanged>
    {
        protected override void Run(AppEvent.Main.CoinChanged a)
        {
            if (a.Offset == 0)
            {
                App.Scene.GetComponent<Main>().GetComponent<MainUI>().UpdateCoin();
            }
            else
            {
                App.Scene.GetComponent<Main>().GetComponent<MainUI>().CoinChanged(a.Offset);
            }
        }
    }
}
