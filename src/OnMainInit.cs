/*
 * Main is added before Login is removed and before the default fight is dispatched, because that
 * fight's handler looks Main up.
 */
using Model;

namespace Hotfix
{
    public class OnMainInit : AEvent<AppEvent.Main.Init>
    {
        protected override void Run(AppEvent.Main.Init a)
        {
            App.Scene.AddComponent<Main>();
            App.Scene.RemoveComponent<Login>();

            // 进入主界面的时候直接进入一个战斗场景
            App.EventSystem.Dispatch(new AppEvent.Fight.DefaultFight());
        }
    }
}
