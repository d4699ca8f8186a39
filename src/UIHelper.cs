/*
 * UI helpers. AddMultiToggles turns a group's toggle changes into one index callback each time a
 * toggle switches on, and GetRefComponent fetches a component from a GameObject looked up by key.
 */
using System;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Hotfix
{
    public static class UIHelper
    {
        public static void AddMultiToggles(Toggle[] toggles, Action<int> onIndexChanged, Action onDeactive = null)
        {
            // flags holds the last seen on state of each toggle and is shared by all the
            // listeners. For example, toggle 2 turning on sets flags[2] and calls
            // onIndexChanged(2); another true is ignored until a false clears the flag.
            var flags = new bool[toggles.Length];
            for (var i = 0; i < toggles.Length; i++)
            {
                var tg = toggles[i];
                // Copied on each iteration so that each listener captures its own index.
                var index = i;
                Model.UIActionHelper.Add(tg.onValueChanged, (b) =>
                {
                    if (!flags[index] & b)
                    {
                        flags[index] = true;
                        onIndexChanged?.Invoke(index);
                    }
                    else if (flags[index] && !b)
                    {
                        flags[index] = false;
                    }
                });
            }
        }

        public static T GetRefComponent<T>(this GameObject go, string key)
        {
            return GOHelper.Get<GameObject>(go, key).GetComponent<T>();
        }
    }
}
