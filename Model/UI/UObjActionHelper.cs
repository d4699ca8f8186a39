using System;
using UnityEngine.Events;

namespace Model
{
    /// <summary>
    /// Hooks plain System.Action handlers of the hotfix to non-UI events (AnimationEvent.onFinished).
    /// </summary>
    public static class UObjActionHelper
    {
        public static void Add(UnityEvent e, Action action)
        {
            e.AddListener(() => action());
        }
    }
}
