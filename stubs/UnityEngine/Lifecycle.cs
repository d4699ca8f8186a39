// Stand-in for the Unity player's internals: the scene's root list, MonoBehaviour messages by reflection,
// deferred destruction and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        private static readonly List<GameObject> roots = new List<GameObject>();

        internal static void AddRoot(GameObject go)
        {
            if (!go.isAsset && !roots.Contains(go))
            {
                roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            if (roots.Remove(go))
            {
                roots.Insert(Mathf.Clamp(index, 0, roots.Count), go);
            }
        }

        // The object and its descendants, depth first in sibling order.
        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go.transform, list);
            return list;
        }

        private static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.children)
            {
                AddSubtree(c, list);
            }
        }

        internal static List<GameObject> AllInHierarchyOrder()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                AddSubtree(root.transform, list);
            }
            return list;
        }

        internal static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parentTransform; t != null; t = t.parentTransform)
            {
                path = t.name + "/" + path;
            }
            return path;
        }
    }

    internal static class Lifecycle
    {
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(Behaviour b)
        {
            behaviours.Add(b);
        }

        internal static Behaviour[] Snapshot()
        {
            return behaviours.ToArray();
        }

        private static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name + "/" + parameters);
            if (methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Behaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == parameters && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methods[key] = found;
            return found;
        }

        // Calls a parameterless message like Awake or Update; an exception is logged and the loop goes on.
        internal static void Call(Behaviour b, string name)
        {
            MethodInfo m = Find(b.GetType(), name, 0);
            if (m == null)
            {
                return;
            }
            Run(b, m, null);
        }

        internal static bool CallMessage(Behaviour b, string name, object value)
        {
            MethodInfo m = value == null ? Find(b.GetType(), name, 0) : null;
            object[] args = null;
            if (m == null)
            {
                m = Find(b.GetType(), name, 1);
                args = new[] { value };
            }
            if (m == null)
            {
                return false;
            }
            Run(b, m, args);
            return true;
        }

        private static void Run(Behaviour b, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        // Brings one behaviour's Awake/OnEnable/OnDisable state in line with its object.
        internal static void Refresh(Behaviour b)
        {
            if (b.destroyed || b.owner == null)
            {
                return;
            }
            bool live = b.owner.activeInHierarchy && b.owner.InScene;
            if (live && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool shouldBeEnabled = live && b.enabled && !b.destroyed;
            if (shouldBeEnabled && !b.enableCalled)
            {
                b.enableCalled = true;
                Call(b, "OnEnable");
            }
            else if (!shouldBeEnabled && b.enableCalled)
            {
                b.enableCalled = false;
                Call(b, "OnDisable");
            }
        }

        internal static void RefreshTree(GameObject root)
        {
            foreach (GameObject go in Scene.Subtree(root))
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b)
                    {
                        Refresh(b);
                    }
                }
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (obj && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        internal static void FlushDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> tree = Scene.Subtree(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b && b.enableCalled)
                        {
                            b.enableCalled = false;
                            Call(b, "OnDisable");
                        }
                    }
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b && b.awoken)
                        {
                            Call(b, "OnDestroy");
                        }
                        Forget(c);
                    }
                }
                Transform t = go.transform;
                if (t.parentTransform != null)
                {
                    t.parentTransform.children.Remove(t);
                }
                else
                {
                    Scene.RemoveRoot(go);
                }
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                }
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (obj is Component comp)
            {
                if (comp is Behaviour b)
                {
                    if (b.enableCalled)
                    {
                        b.enableCalled = false;
                        Call(b, "OnDisable");
                    }
                    if (b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                }
                Forget(comp);
                comp.owner.components.Remove(comp);
                return;
            }
            obj.destroyed = true;
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b)
            {
                behaviours.Remove(b);
            }
        }
    }

    internal static class Instantiator
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return original.CloneAsset();
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            Transform t = copy.transform;
            if (parent != null)
            {
                t.parentTransform = parent;
                parent.children.Add(t);
                if (worldPositionStays)
                {
                    t.position = source.transform.position;
                }
            }
            else
            {
                Scene.AddRoot(copy);
            }
            foreach (GameObject g in Scene.Subtree(copy))
            {
                foreach (Component c in g.components)
                {
                    if (c is Behaviour b)
                    {
                        Lifecycle.Register(b);
                    }
                }
            }
            Lifecycle.RefreshTree(copy);
            return original is GameObject ? copy : map[original];
        }

        internal static void Place(Object copy, Vector3 position, Quaternion rotation)
        {
            Transform t = copy as Transform ?? (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            if (t != null)
            {
                t.position = position;
                t.rotation = rotation;
            }
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform, source.isPlaceholder);
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.CopyFrom(source.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                if (c is Behaviour b)
                {
                    ((Behaviour)cc).enabledFlagRaw = b.enabled;
                }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentTransform = copy.transform;
                copy.transform.children.Add(cg.transform);
            }
            return copy;
        }

        // Copies what Unity serializes: public or [SerializeField] fields that are not [NonSerialized] and
        // not delegates. References into the copied hierarchy are remapped; UnityEvents stay the fresh
        // ones the constructor made (runtime listeners are not copied).
        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
                    | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    // A field holding a plain class instance, or a type Unity does not serialize
                    // such as a Dictionary, comes back from CopyValue as the same reference, so
                    // the clone and the original share one object. Unity gives serializable
                    // classes a separate copy in the clone. It leaves unserializable fields as the
                    // clone's constructor set them.
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType
                && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
