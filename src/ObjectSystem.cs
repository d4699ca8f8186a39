/*
 * Runs per-entity Awake and Update logic through typed system classes while callers hold them only
 * by untyped internal interfaces. Each abstract base implements its interface explicitly: Type
 * reports the served T, and Run casts the incoming object to T and forwards it, with any extra
 * arguments unchanged, to the abstract Awake or Update a subclass overrides. The Awake variants
 * take zero to three extra arguments, each behind its own interface, so a caller must pick the
 * interface that matches the arguments it passes.
 */
using System;

namespace Hotfix
{
    /// <summary>
    /// Marks the system classes that EventSystem collects. It sits on the system bases and is inherited, so every
    /// AwakeSystem/UpdateSystem subclass carries it (as [Event] on AEvent).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ObjectSystemAttribute : Attribute
    {
    }

    internal interface IObjectSystem
    {
        /// <summary>
        /// The entity type the system serves.
        /// </summary>
        Type Type { get; }
    }

    /// <summary>
    /// Run takes the entity as object, and every implementation casts it to T, so passing an object
    /// of another type throws InvalidCastException.
    /// </summary>
    internal interface IAwakeSystem : IObjectSystem
    {
        void Run(object o);
    }

    /// <summary>
    /// The argument types belong to the interface type, so a system written for AwakeSystem&lt;T,
    /// int&gt; is reached only through IAwakeSystem&lt;int&gt;, not through an interface for
    /// another argument type.
    /// </summary>
    internal interface IAwakeSystem<A> : IObjectSystem
    {
        void Run(object o, A a);
    }

    internal interface IAwakeSystem<A, B> : IObjectSystem
    {
        void Run(object o, A a, B b);
    }

    internal interface IAwakeSystem<A, B, C> : IObjectSystem
    {
        void Run(object o, A a, B b, C c);
    }

    /// <summary>
    /// Its Run has the same signature as IAwakeSystem.Run, but it is a separate interface, so awake
    /// and update systems are told apart only by which one a class implements.
    /// </summary>
    internal interface IUpdateSystem : IObjectSystem
    {
        void Run(object o);
    }

    [ObjectSystem]
    public abstract class AwakeSystem<T> : IAwakeSystem
    {
        Type IObjectSystem.Type => typeof(T);

        /// <summary>
        /// The cast throws InvalidCastException when o is not a T, while a null o passes through to
        /// Awake when T is a reference type.
        /// </summary>
        void IAwakeSystem.Run(object o) => Awake((T)o);

        public abstract void Awake(T self);
    }

    [ObjectSystem]
    public abstract class AwakeSystem<T, A> : IAwakeSystem<A>
    {
        Type IObjectSystem.Type => typeof(T);

        void IAwakeSystem<A>.Run(object o, A a) => Awake((T)o, a);

        public abstract void Awake(T self, A a);
    }

    [ObjectSystem]
    public abstract class AwakeSystem<T, A, B> : IAwakeSystem<A, B>
    {
        Type IObjectSystem.Type => typeof(T);

        void IAwakeSystem<A, B>.Run(object o, A a, B b) => Awake((T)o, a, b);

        public abstract void Awake(T self, A a, B b);
    }

    [ObjectSystem]
    public abstract class AwakeSystem<T, A, B, C> : IAwakeSystem<A, B, C>
    {
        Type IObjectSystem.Type => typeof(T);

        void IAwakeSystem<A, B, C>.Run(object o, A a, B b, C c) => Awake((T)o, a, b, c);

        public abstract void Awake(T self, A a, B b, C c);
    }

    [ObjectSystem]
    public abstract class UpdateSystem<T> : IUpdateSystem
    {
        Type IObjectSystem.Type => typeof(T);

        void IUpdateSystem.Run(object o) => Update((T)o);

        public abstract void Update(T self);
    }
}
