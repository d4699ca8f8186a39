using System;

namespace Hotfix
{
    /// <summary>
    /// Creates entities: from ObjectPool when fromPool is set, otherwise new; then registers them with the
    /// EventSystem and runs the AwakeSystem of the same arity.
    /// </summary>
    public static class EntityFactory
    {
        public static T Create<T>(bool fromPool = false) where T : Entity
        {
            T entity = CreateWithParent<T>(null, fromPool);
            App.EventSystem.Awake(entity);
            return entity;
        }

        public static T Create<T, A, B>(A a, B b, bool fromPool = false) where T : Entity
        {
            T entity = CreateWithParent<T>(null, fromPool);
            App.EventSystem.Awake(entity, a, b);
            return entity;
        }

        public static T Create<T, A, B, C>(A a, B b, C c, bool fromPool = false) where T : Entity
        {
            T entity = CreateWithParent<T>(null, fromPool);
            App.EventSystem.Awake(entity, a, b, c);
            return entity;
        }

        /// <summary>
        /// The entity before its Awake: built, parented and registered.
        /// </summary>
        internal static T CreateWithParent<T>(Entity parent, bool fromPool) where T : Entity
        {
            T entity = fromPool ? (T)ObjectPool.Instance.Fetch(typeof(T)) : (T)Activator.CreateInstance(typeof(T));
            entity.IsFromPool = fromPool;
            entity.IsDisposed = false;
            entity.Parent = parent;
            App.EventSystem.Add(entity);
            return entity;
        }
    }
}
