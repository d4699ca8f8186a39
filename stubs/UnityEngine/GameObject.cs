// Stand-in for UnityEngine.GameObject: components, active state, and the placeholder-prefab rules.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        // Placeholder prefab objects (their clones and children too): a missing child looked up by name
        // is created, and GetComponent<T> (TryGetComponent, GetComponentInChildren) adds a T when none is there.
        internal bool isPlaceholder;
        // A loaded asset (prefab) root: not part of the scene, gets no lifecycle calls.
        internal bool isAsset;
        private string tagValue = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
            Scene.AddRoot(this);
        }

        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            Scene.AddRoot(this);
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        // Builds an object that is not yet placed anywhere (for clones, placeholders and assets).
        internal GameObject(string name, bool rectTransform, bool placeholder)
        {
            this.name = name;
            isPlaceholder = placeholder;
            Transform t = rectTransform ? new RectTransform() : new Transform();
            t.owner = this;
            components.Add(t);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public string tag
        {
            get { return tagValue; }
            // Any string is accepted here; Unity throws when the tag is not defined in the Tag
            // Manager.
            set { tagValue = value; }
        }

        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }

        public bool CompareTag(string tag)
        {
            return tagValue == tag;
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfFlag)
                {
                    return false;
                }
                Transform p = transform.parentTransform;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        // In the scene (not under a loaded prefab asset) and not destroyed.
        internal bool InScene
        {
            get
            {
                Transform t = transform;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return !t.gameObject.isAsset && !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            activeSelfFlag = value;
            Lifecycle.RefreshTree(this);
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) || componentType == typeof(Transform))
            {
                if (componentType == typeof(RectTransform) && !(transform is RectTransform))
                {
                    transform.ReplaceWith(new RectTransform());
                }
                return transform;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && FindComponent(t) == null)
                    {
                        AddComponent(t);
                    }
                }
            }
            // No [DisallowMultipleComponent] check is made here, so a second copy is always added,
            // where Unity refuses it.
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                Lifecycle.Register(b);
                Lifecycle.Refresh(b);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        private Component FindComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        // Placeholders make up the component the code expects to find.
        private static bool CanMakeUp(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Component)
                && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            if (c == null && isPlaceholder && !destroyed && CanMakeUp(type))
            {
                c = AddComponent(type);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public bool TryGetComponent<T>(out T component)
        {
            object c = GetComponent(typeof(T));
            component = c == null ? default(T) : (T)c;
            return c != null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in Scene.Subtree(this))
            {
                if (!includeInactive && !go.activeInHierarchy)
                {
                    continue;
                }
                Component c = go.FindComponent(typeof(T));
                if (c != null)
                {
                    return (T)(object)c;
                }
            }
            if (isPlaceholder && !destroyed && CanMakeUp(typeof(T)))
            {
                return (T)(object)AddComponent(typeof(T));
            }
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed && Lifecycle.CallMessage(mb, methodName, value))
                    {
                        received = true;
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // An active object by name, or by path ("a/b") when the name holds '/'.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Scene.AllInHierarchyOrder())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                string path = Scene.PathOf(go);
                bool match = name.Contains("/")
                    ? (name.StartsWith("/") ? path == name.Substring(1) : path == name || path.EndsWith("/" + name))
                    : go.name == name;
                if (match)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
