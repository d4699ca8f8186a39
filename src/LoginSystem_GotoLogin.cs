/*
 * Handles GotoLogin by adding a Login component to the application scene.
 */
using Model;
using Hotfix.AppEvent.Login;

namespace Hotfix
{
	public class LoginSystem_GotoLogin: AEvent<GotoLogin>
	{
		protected override void Run(GotoLogin a)
		{
			App.Scene.AddComponent<Login>();
		}
	}
}
