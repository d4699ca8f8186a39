/*
 * Passes the detail GameObject given at creation to UnitsUIDetail.Awake.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
	public class UnitsUIDetailAwakeSystem : AwakeSystem<UnitsUIDetail, GameObject>
	{
        public override void Awake(UnitsUIDetail self, GameObject go)
            => self.Awake(go);
    }
}
