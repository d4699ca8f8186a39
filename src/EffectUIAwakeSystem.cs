/*
 * Forwards the entity awake callback to EffectUI.Awake, which loads the prefab.
 */
using Model;
using Hotfix.Dto;

namespace Hotfix
{
	public class EffectUIAwakeSystem: AwakeSystem<EffectUI>
	{
		public override void Awake(EffectUI self)
		{
			self.Awake();
		}
	}
}
