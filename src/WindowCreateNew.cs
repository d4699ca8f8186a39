/*
 * Character creation popup that suggests a random nickname and sends the entered one to the server
 * when it is two to eight characters long.
 */
using Model;
using UnityEngine.UI;
using Hotfix.AppEvent.Login;

namespace Hotfix
{
	public class WindowCreateNew: PopUpWindow
	{
		private InputField inputName;

		public override void Awake()
		{
			LoadRes("UI/Login/UIPop_CreateNew.prefab");

			inputName = UIHelper.GetRefComponent<InputField>(gameObject, "LoginName");
			UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonRoll").onClick, Roll);

			UIActionHelper.Add(UIHelper.GetRefComponent<Button>(gameObject, "ButtonLogin").onClick, () =>
			{
				string name = inputName.text;
				if (name.Length < 2 || name.Length > 8)
				{
					Tip.Show("昵称2-8位");
				}
				else
					CreateAsync(name).Coroutine();
			});
			// Roll runs last because it writes into inputName, which is assigned earlier in Awake.
			Roll();
		}

		private async XVoid CreateAsync(string name)
		{
			bool isOk = await ApiPlayer.CreatePlayer(name);
			if (isOk)
			{
				Remove();
			}
		}

		private void Roll()
		{
			// One random index per nickname part list is combined by ConfigNickname.Generate.
			int n1 = RandomHelper.RandomNumber(0, ConfigNickname.N1.Length);
			int n2 = RandomHelper.RandomNumber(0, ConfigNickname.N2.Length);
			int n3 = RandomHelper.RandomNumber(0, ConfigNickname.N3.Length);
			string name = ConfigNickname.Generate(n1, n2, n3);
			inputName.text = name;
		}
	}
}
