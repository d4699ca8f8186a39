/*
 * Base for UI entities that load and own one instantiated prefab. LoadRes loads the asset,
 * instantiates it, and registers a child named "Area" with SafeAreaManager. Dispose undoes these
 * steps: it unregisters the area, destroys the object and unloads the asset.
 */
using UnityEngine;
using Model;

namespace Hotfix
{
    /// <summary>
    /// UI父类
    /// </summary>
    public abstract class UIEntity : Entity
    {
        protected GameObject gameObject;
        protected bool isActive;
        private string assetPath;
        private GameObject areaObj;

        public GameObject GameObject => gameObject;

        public override void Dispose()
        {
            if (this.IsDisposed)
            {
                return;
            }
            // The area and the asset are released only while gameObject is still set. Once it is
            // gone, neither step runs.
            if (gameObject)
            {
                if (areaObj)
                {
                    // RemoveTarget also resets the Area anchors to full stretch before the object
                    // is destroyed.
                    SafeAreaManager.Instance.RemoveTarget(areaObj);
                    areaObj = null;
                }

                gameObject.Destroy();
                gameObject = null;
                if (!string.IsNullOrEmpty(assetPath))
                {
                    Model.App.Scene.GetComponent<ResourceComponent>().UnloadRes(assetPath);
                    assetPath = null;
                }
            }
            base.Dispose();
        }
        /// <summary>
        /// 初始化加载模型
        /// </summary>
        public virtual void LoadRes(string path)
        {
            assetPath = path;
            gameObject = Model.App.Scene.GetComponent<ResourceComponent>().LoadResAtPath(assetPath).InstantiateToGameObject();

            areaObj = GOHelper.Get<GameObject>(gameObject, "Area");
            if (areaObj)
            {
                // SafeAreaManager.Instance must already exist here, which holds once UIComponent
                // has added that component.
                SafeAreaManager.Instance.AddTarget(areaObj);
            }
        }

        /// <summary>
        /// 设置节点
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetActive(bool value)
        {
            // isActive records the last state that was requested.
            isActive = value;
            gameObject.SetActive(value);
        }
    }
}
