using System.Collections;
using System.Collections.Generic;

namespace Model
{
    public class Pool<T> where T : class, new()
    {
        private readonly Stack<T> pool = new Stack<T>();

        public T Fetch()
        {
            return pool.Count > 0 ? pool.Pop() : new T();
        }

        /// <summary>
        /// A collection is emptied before it goes back, so nothing of one use leaks into the next.
        /// </summary>
        public void Recycle(T t)
        {
            if (t is IDictionary dictionary)
            {
                dictionary.Clear();
            }
            else if (t is IList list)
            {
                list.Clear();
            }

            pool.Push(t);
        }
    }
}
