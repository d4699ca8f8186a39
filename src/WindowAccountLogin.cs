/*
 * Account login popup that checks both fields locally before calling the login API: each needs at
 * least six characters, and the name is checked first.
 */
using Model;
using UnityEngine.UI;
using Hotfix.AppEvent.Login;

namespace Hotfix
{
	public class WindowAccountLogin: PopUpWindow
	{
		public override void Awake()
		{
			LoadRes("UI/Login/UIPop_AccountLogin.prefab");

			InputField inputName = UIHelper.GetRefComponent<InputField>(gameObject, "LoginName");
			InputField inputPsw = UIHelper.GetRefComponent<InputField>(gameObject, "LoginPsw");

			UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonLogin").onClick, () =>
			{
				string username = inputName.text;
				string psw = inputPsw.text;

				if (username.Length < 6)
				{
					Tip.Show("账号至少6位");
				}
				else if (psw.Length < 6)
				{
					Tip.Show("密码至少6位");
				}
				else
					LoginAsync(username, psw).Coroutine();
			});
		}

		private async XVoid LoginAsync(string usn, string psw)
		{
			bool isLogin = await ApiAccount.Login(usn, psw);
			if (isLogin)
			{
				// On success the Logined event is dispatched and the popup closes; a failed login
				// leaves it open.
				App.EventSystem.Dispatch(new Logined());
				Remove();
			}
		}
	}
}
