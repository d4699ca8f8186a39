using System;
using UnityEngine.Events;

namespace Model
{
    /// <summary>
    /// Hooks plain System.Action handlers of the hotfix to UI events.
    /// </summary>
    public static class UIActionHelper
    {
        public static void Add(this UnityEvent e, Action action)
        {
            e.AddListener(() => action());
        }

        public static void Add<T>(this UnityEvent<T> e, Action<T> action)
        {
            e.AddListener(v => action(v));
        }

        /// <summary>
        /// Removes every handler added at run time.
        /// </summary>
        public static void RemoveAll(this UnityEventBase e)
        {
            e.RemoveAllListeners();
        }
    }
}
