/*
 * Registration popup that requires a name and two matching passwords, all six characters or
 * longer, and then logs in with the same credentials.
 */
using Model;
using UnityEngine.UI;
using Hotfix.AppEvent.Login;

namespace Hotfix
{
	public class WindowAccountReg: PopUpWindow
	{
		public override void Awake()
		{
			LoadRes("UI/Login/UIPop_AccountReg.prefab");

			InputField inputName = UIHelper.GetRefComponent<InputField>(gameObject, "InputFieldNameR");
			InputField inputPsw = UIHelper.GetRefComponent<InputField>(gameObject, "InputFieldPswR");
			InputField inputPsw2 = UIHelper.GetRefComponent<InputField>(gameObject, "InputFieldPswRR");

			UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonReg").onClick, () =>
			{
				string username = inputName.text;
				string psw = inputPsw.text;
				string psw2 = inputPsw2.text;

				if (username.Length < 6)
				{
					Tip.Show("账号至少6位");
				}
				else if (psw.Length < 6 || psw2.Length < 6)
				{
					Tip.Show("密码至少6位");
				}
				else if (psw != psw2)
				{
					Tip.Show("密码不一致");
				}
				else
					RegAsync(username, psw).Coroutine();
			});
		}

		private async XVoid RegAsync(string usn, string psw)
		{
			bool res = await ApiAccount.Register(usn, psw);
			if (res)
			{
				// The popup closes only when both registration and the follow-up login succeed; a
				// failed login after registering keeps it open.
				bool isLogin = await ApiAccount.Login(usn, psw);
				if (isLogin)
				{
					App.EventSystem.Dispatch(new Logined());
					Remove();
				}
			}
		}
	}
}
