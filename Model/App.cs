using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// The Unity-side app: its scene of components and the hotfix's loop callbacks.
    /// </summary>
    public static class App
    {
        public static Scene Scene { get; internal set; } = new Scene();

        public static HotfixCallbacks Hotfix { get; internal set; } = new HotfixCallbacks();
    }

    /// <summary>
    /// Set by the hotfix when it starts; Model.Init calls them from the player loop.
    /// </summary>
    public sealed class HotfixCallbacks
    {
        public Action Update;
        public Action LateUpdate;
        public Action OnApplicationQuit;
        public Action<bool> OnApplicationFocus;
    }

    public sealed class Scene
    {
        private readonly Dictionary<Type, object> components = new Dictionary<Type, object>();

        internal K AddComponent<K>(K component) where K : class
        {
            components[typeof(K)] = component;
            return component;
        }

        /// <summary>
        /// The component of type K, or null.
        /// </summary>
        public K GetComponent<K>() where K : class
        {
            components.TryGetValue(typeof(K), out var component);
            return component as K;
        }
    }
}
