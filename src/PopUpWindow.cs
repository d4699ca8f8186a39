/*
 * Base for popup windows that are created, tracked per type and animated in through the static
 * PopUp calls. PopUp creates the entity, registers it and calls Awake, and only then starts the
 * popup animation. Awake must therefore set body and mask first, which LoadRes does. Clicking the
 * mask or the close button leads through Remove to Dispose, which unregisters the window, destroys
 * it and unloads its asset.
 */
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Hotfix
{
    /// <summary>
    /// Variant whose setup takes an argument. The parameterless Awake is empty, so PopUp&lt;T,
    /// A&gt; does all setup through Awake(a).
    /// </summary>
    public abstract class PopUpWindow<A> : PopUpWindow
    {
        public abstract void Awake(A a);

        public override void Awake()
        {
        }
    }

    public abstract class PopUpWindow : Entity
    {
        #region Fields

        protected GameObject gameObject;
        protected Button btnClose;
        private string assetPath;
        /// <summary>
        /// All live windows grouped by type. GetPopUp reads it, and Dispose removes the window
        /// under its runtime type.
        /// </summary>
        private static readonly UnOrderMultiMap<System.Type, PopUpWindow> popUpWindows = new UnOrderMultiMap<System.Type, PopUpWindow>();
        #endregion
        #region Properties

        protected virtual RectTransform body { get; set; }
        protected virtual Image mask { get; set; }

        #endregion
        #region Public Methods

        public abstract void Awake();

        public static T PopUp<T>() where T : PopUpWindow
        {
            var res = EntityFactory.Create<T>();
            popUpWindows.Add(typeof(T), res);
            res.Awake();
            Hotfix.PopUpHelper.AddPopUp(res.body, res.mask);
            return res;
        }

        public static T PopUp<T, A>(A a) where T : PopUpWindow<A>
        {
            var res = EntityFactory.Create<T>();
            popUpWindows.Add(typeof(T), res);
            res.Awake(a);
            Hotfix.PopUpHelper.AddPopUp(res.body, res.mask);
            return res;
        }

        /// <summary>
        /// Returns a new list on each call, empty when no window of that type is open.
        /// </summary>
        public static System.Collections.Generic.List<T> GetPopUp<T>() where T : PopUpWindow
        {
            var res = new System.Collections.Generic.List<T>();
            if (popUpWindows.TryGetValue(typeof(T), out var list))
            {
                foreach (var i in list)
                {
                    res.Add(i as T);
                }
            }
            return res;
        }

        public override void Dispose()
        {
            // This guard makes a second Dispose do nothing.
            if (IsDisposed)
            {
                return;
            }

            if (popUpWindows.TryGetValue(GetType(), out var windows))
            {
                windows.Remove(this);
            }
            // Unity's bool check on gameObject skips this cleanup when LoadRes never ran or the
            // object is already destroyed.
            if (gameObject)
            {
                ClickTriggerListener.Remove(mask.gameObject);
                Hotfix.UObjectHelper.Destroy(gameObject);
                gameObject = null;

                Model.App.Scene.GetComponent<ResourceComponent>().UnloadRes(assetPath);
                assetPath = null;
            }

            base.Dispose();
        }

        #endregion
        #region LifeCycle

        public virtual void LoadRes(string path)
        {
            assetPath = path;
            gameObject = UnityEngine.Object.Instantiate(Model.App.Scene.GetComponent<ResourceComponent>().LoadResAtPath<GameObject>(assetPath));
            body = UIHelper.GetRefComponent<RectTransform>(gameObject, "body");
            mask = UIHelper.GetRefComponent<Image>(gameObject, "mask");
            // The mask and the close button both call Remove, which subclasses can override.
            ClickTriggerListener.Get(mask.gameObject).onClick = Remove;
            btnClose = UIHelper.GetRefComponent<Button>(gameObject, "ButtonClose");

            UIActionHelper.Add(btnClose.onClick, Remove);
        }

        public virtual void Remove()
        {
            Dispose();
        }

        #endregion
    }
}
