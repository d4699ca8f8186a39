/*
 * Map panel whose awake system calls Awake, which only loads UI/Main/UIMap.prefab through LoadRes.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
	public class MapUIAwakeSystem : AwakeSystem<MapUI> 
	{
        public override void Awake(MapUI self)
            => self.Awake();
    }
    public class MapUI : UIEntity 
	{
        #region Actions
      
        #endregion

        #region Const Values
        #endregion

        #region Inner Data
        #endregion

        public void Awake()
        {
            LoadRes("UI/Main/UIMap.prefab");
        }
    }
}
