using UnityEngine;

namespace Hotfix
{
    /// <summary>
    /// Base of every hotfix object. In the editor each object gets a view GameObject named after its type, so the
    /// hierarchy mirrors the entity tree (see Entity.Parent and ObjectPool.Recycle). The views hang under one inactive
    /// root, so they never take part in the UI.
    /// </summary>
    public abstract class Object : ISupportInitialize
    {
        private static GameObject viewRoot;

        public GameObject ViewGo { get; protected set; }

        protected Object()
        {
            if (Model.Define.UnityEditor)
            {
                ViewGo = new GameObject(GetType().Name);
                ViewGo.transform.SetParent(ViewRoot.transform, false);
            }
        }

        protected static GameObject ViewRoot
        {
            get
            {
                if (viewRoot == null)
                {
                    viewRoot = new GameObject("Hotfix");
                    viewRoot.SetActive(false);
                    UnityEngine.Object.DontDestroyOnLoad(viewRoot);
                }
                return viewRoot;
            }
        }

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }

        /// <summary>
        /// Destroys the view GameObject, with every view parented under it.
        /// </summary>
        public virtual void Dispose()
        {
            if (ViewGo != null)
            {
                UnityEngine.Object.Destroy(ViewGo);
                ViewGo = null;
            }
        }
    }
}
