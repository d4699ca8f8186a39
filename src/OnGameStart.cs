/*
 * Picks the server host by whether the build runs in the editor, then loads the configuration
 * tables. It then builds the icon caches and skill data, and finally dispatches the event that
 * opens login. Login comes last, so every table and cache is ready before it.
 */
using Model;

namespace Hotfix
{
    public class OnGameStart : AEvent<AppEvent.GameStart>
    {
        protected override void Run(AppEvent.GameStart a)
        {
            // 服务器配置初始化
            if (Define.UnityEditor)
            {
                ServiceHelper.Init("http://127.0.0.1:8090");
            }
            else
            {
                ServiceHelper.Init("http://api.game.example:8090");
            }

            // 配置初始化
            ConfigSkill.Init();
            ConfigFBExp.Init();
            ConfigFBEquip.Init();
            ConfigEquipment.Init();
            ConfigCards.Init();
            ConfigBoss.Init();
            ConfigArena.Init();
            ConfigItems.Init();

            IconsHelper.Init();
            SkillHelper.Init();

            App.EventSystem.Dispatch(new AppEvent.Login.GotoLogin());
        }
    }
}
