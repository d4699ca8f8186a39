using System;
using System.Collections.Generic;

namespace Hotfix
{
    /// <summary>
    /// Finds, in the hotfix assembly, every event handler (the [Event] AEvent subclasses) and every object system
    /// (the [ObjectSystem] AwakeSystem/UpdateSystem subclasses). Dispatch calls the handlers of an event type;
    /// Awake runs an entity's AwakeSystem; Update runs the UpdateSystem of every live registered entity each frame.
    /// </summary>
    public sealed class EventSystem
    {
        private readonly Dictionary<Type, List<IEvent>> allEvents = new Dictionary<Type, List<IEvent>>();
        private readonly Dictionary<Type, List<IObjectSystem>> awakeSystems = new Dictionary<Type, List<IObjectSystem>>();
        private readonly Dictionary<Type, List<IUpdateSystem>> updateSystems = new Dictionary<Type, List<IUpdateSystem>>();

        /// <summary>
        /// The registered entities that have an UpdateSystem, in creation order.
        /// </summary>
        private readonly List<Entity> updates = new List<Entity>();

        public EventSystem()
        {
            foreach (Type type in typeof(EventSystem).Assembly.GetTypes())
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition)
                {
                    continue;
                }

                if (type.IsDefined(typeof(EventAttribute), true))
                {
                    IEvent handler = (IEvent)Activator.CreateInstance(type);
                    GetList(allEvents, handler.GetEventType()).Add(handler);
                }

                if (type.IsDefined(typeof(ObjectSystemAttribute), true))
                {
                    object system = Activator.CreateInstance(type);
                    if (system is IUpdateSystem updateSystem)
                    {
                        GetList(updateSystems, updateSystem.Type).Add(updateSystem);
                    }
                    else if (system is IObjectSystem awakeSystem)
                    {
                        GetList(awakeSystems, awakeSystem.Type).Add(awakeSystem);
                    }
                }
            }
        }

        private static List<V> GetList<V>(Dictionary<Type, List<V>> map, Type key)
        {
            if (!map.TryGetValue(key, out List<V> list))
            {
                list = new List<V>();
                map.Add(key, list);
            }
            return list;
        }

        public void Dispatch<T>()
        {
            Dispatch(default(T));
        }

        /// <summary>
        /// Synchronous: every handler of T has run when this returns. Handlers log their own exceptions.
        /// </summary>
        public void Dispatch<T>(T a)
        {
            if (!allEvents.TryGetValue(typeof(T), out List<IEvent> handlers))
            {
                return;
            }
            foreach (IEvent handler in handlers.ToArray())
            {
                ((AEvent<T>)handler).Handle(a);
            }
        }

        internal void Add(Entity entity)
        {
            if (updateSystems.ContainsKey(entity.GetType()))
            {
                updates.Add(entity);
            }
        }

        internal void Remove(Entity entity)
        {
            updates.Remove(entity);
        }

        internal void Awake(Entity entity)
        {
            foreach (IObjectSystem system in AwakeSystemsOf(entity))
            {
                if (system is IAwakeSystem awake)
                {
                    Run(() => awake.Run(entity));
                }
            }
        }

        internal void Awake<A>(Entity entity, A a)
        {
            foreach (IObjectSystem system in AwakeSystemsOf(entity))
            {
                if (system is IAwakeSystem<A> awake)
                {
                    Run(() => awake.Run(entity, a));
                }
            }
        }

        internal void Awake<A, B>(Entity entity, A a, B b)
        {
            foreach (IObjectSystem system in AwakeSystemsOf(entity))
            {
                if (system is IAwakeSystem<A, B> awake)
                {
                    Run(() => awake.Run(entity, a, b));
                }
            }
        }

        internal void Awake<A, B, C>(Entity entity, A a, B b, C c)
        {
            foreach (IObjectSystem system in AwakeSystemsOf(entity))
            {
                if (system is IAwakeSystem<A, B, C> awake)
                {
                    Run(() => awake.Run(entity, a, b, c));
                }
            }
        }

        private List<IObjectSystem> AwakeSystemsOf(Entity entity)
        {
            return awakeSystems.TryGetValue(entity.GetType(), out List<IObjectSystem> list) ? list : new List<IObjectSystem>();
        }

        /// <summary>
        /// A failing system is logged and the others still run.
        /// </summary>
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
        }

        /// <summary>
        /// Entities added during this pass are updated from the next frame; ones disposed during it are skipped.
        /// </summary>
        public void Update()
        {
            foreach (Entity entity in updates.ToArray())
            {
                if (entity.IsDisposed)
                {
                    continue;
                }
                foreach (IUpdateSystem system in updateSystems[entity.GetType()])
                {
                    Run(() => system.Run(entity));
                }
            }
        }

        /// <summary>
        /// Called every frame after Update; the hotfix defines no late-update systems, so there is nothing to run.
        /// </summary>
        public void LateUpdate()
        {
        }
    }
}
