using System;
using System.Collections.Generic;

namespace Hotfix
{
    /// <summary>
    /// An object that holds components, one per type. Components are entities too: AddComponent creates one with
    /// this entity as its Parent, registers it with the EventSystem and runs its AwakeSystem.
    /// </summary>
    public class Entity : Object
    {
        private readonly Dictionary<Type, Entity> components = new Dictionary<Type, Entity>();

        /// <summary>
        /// The components in the order they were added.
        /// </summary>
        private readonly List<Entity> order = new List<Entity>();
        private Entity parent;

        public Entity Parent
        {
            get => parent;
            set
            {
                parent = value;
                // The editor view follows the entity tree.
                if (ViewGo != null)
                {
                    ViewGo.transform.SetParent(value?.ViewGo != null ? value.ViewGo.transform : ViewRoot.transform, false);
                }
            }
        }

        public bool IsDisposed { get; internal set; }

        /// <summary>
        /// Fetched from ObjectPool; Dispose sends it back there.
        /// </summary>
        public bool IsFromPool { get; set; }

        public T GetParent<T>() where T : Entity
        {
            return Parent as T;
        }

        public K AddComponent<K>() where K : Entity, new()
        {
            K component = NewComponent<K>();
            App.EventSystem.Awake(component);
            return component;
        }

        public K AddComponent<K, P1>(P1 p1) where K : Entity, new()
        {
            K component = NewComponent<K>();
            App.EventSystem.Awake(component, p1);
            return component;
        }

        public K AddComponent<K, P1, P2>(P1 p1, P2 p2) where K : Entity, new()
        {
            K component = NewComponent<K>();
            App.EventSystem.Awake(component, p1, p2);
            return component;
        }

        /// <summary>
        /// The component is in place before its Awake runs, so Awake can already find it and its Parent.
        /// </summary>
        private K NewComponent<K>() where K : Entity
        {
            Type type = typeof(K);
            if (components.ContainsKey(type))
            {
                throw new Exception($"AddComponent, component already exist, component: {type.Name}");
            }
            K component = EntityFactory.CreateWithParent<K>(this, IsFromPool);
            components.Add(type, component);
            order.Add(component);
            return component;
        }

        /// <summary>
        /// Null when this entity holds no component of that type.
        /// </summary>
        public K GetComponent<K>() where K : Entity
        {
            if (components.TryGetValue(typeof(K), out Entity component))
            {
                return (K)component;
            }
            return null;
        }

        public void RemoveComponent<K>() where K : Entity
        {
            if (IsDisposed)
            {
                return;
            }
            if (components.Remove(typeof(K), out Entity component))
            {
                order.Remove(component);
                component.Dispose();
            }
        }

        /// <summary>
        /// Marks the entity disposed first, so a Dispose reached again from the steps below returns at once. Then it
        /// leaves the EventSystem, disposes its components (the last added first, as a later one may use an earlier
        /// one), leaves its parent and goes back to the pool (or destroys its view).
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;

            App.EventSystem?.Remove(this);

            var children = new List<Entity>(order);
            components.Clear();
            order.Clear();
            for (int i = children.Count - 1; i >= 0; i--)
            {
                children[i].Dispose();
            }

            if (parent != null && parent.components.TryGetValue(GetType(), out Entity self) && self == this)
            {
                parent.components.Remove(GetType());
                parent.order.Remove(this);
            }
            parent = null;

            if (IsFromPool)
            {
                ObjectPool.Instance.Recycle(this);
            }
            else
            {
                base.Dispose();
            }
        }
    }
}
