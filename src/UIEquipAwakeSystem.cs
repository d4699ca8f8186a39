/*
 * Routes the entity awake callback for UIEquip to its own Awake method.
 */
using Model;
using Hotfix.Dto;

namespace Hotfix
{
	public class UIEquipAwakeSystem : AwakeSystem<UIEquip>
	{
		public override void Awake(UIEquip self)
		{
			self.Awake();
		}
	}
}
