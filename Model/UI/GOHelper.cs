using System.Collections.Generic;
using UnityEngine;

namespace Model
{
    public static class GOHelper
    {
        /// <summary>
        /// The descendant of go named key (the nearest one): the GameObject itself when T is
        /// GameObject, else its component T. Null when there is none.
        /// </summary>
        public static T Get<T>(this GameObject go, string key) where T : class
        {
            Transform found = FindDescendant(go.transform, key);
            if (found == null)
            {
                return null;
            }

            if (typeof(T) == typeof(GameObject))
            {
                return found.gameObject as T;
            }

            return found.GetComponent<T>();
        }

        private static Transform FindDescendant(Transform root, string key)
        {
            var queue = new Queue<Transform>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                for (int i = 0; i < t.childCount; i++)
                {
                    Transform child = t.GetChild(i);
                    if (child.name == key)
                    {
                        return child;
                    }

                    queue.Enqueue(child);
                }
            }

            // Not among the children yet: Find resolves a path (or a child it can provide).
            return root.Find(key);
        }
    }
}
