/*
 * Forwards the entity awake callback to AbsUI.Awake, which loads and caches everything.
 */
using Model;
using Hotfix.Dto;

namespace Hotfix
{
	public class AbsUIAwakeSystem : AwakeSystem<AbsUI>
	{
		public override void Awake(AbsUI self)
		{
			self.Awake();
		}
	}
}
