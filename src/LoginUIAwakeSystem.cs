/*
 * Forwards the entity awake callback to LoginUI.Awake, which builds the screen.
 */
using Model;

namespace Hotfix
{
	public class LoginUIAwakeSystem: AwakeSystem<LoginUI>
	{
		public override void Awake(LoginUI self)
		{
			self.Awake();
		}
	}
}
