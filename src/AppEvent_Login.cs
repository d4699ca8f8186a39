/*
 * Login's awake call is forwarded to its own Awake. The logged-in event reaches LoginUI through
 * null checks, so it does nothing once Login is gone.
 */
namespace Hotfix
{
    public class LoginAwakeSystem : AwakeSystem<Login>
    {
        public override void Awake(Login self)
        {
            self.Awake();
        }
    }
    public class OnLogined : AEvent<AppEvent.Login.Logined>
    {
        protected override void Run(AppEvent.Login.Logined a)
        {
            App.Scene.GetComponent<Login>()?.GetComponent<LoginUI>()?.Logined();
        }
    }
}
