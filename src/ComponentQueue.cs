using System.Collections.Generic;

namespace Hotfix
{
    /// <summary>
    /// The pooled objects of one type (ObjectPool keeps one queue per type).
    /// </summary>
    public class ComponentQueue : Object
    {
        private readonly Queue<Object> queue = new Queue<Object>();

        public ComponentQueue(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; }

        public int Count => queue.Count;

        public void Enqueue(Object obj)
        {
            queue.Enqueue(obj);
        }

        public Object Dequeue()
        {
            return queue.Dequeue();
        }

        /// <summary>
        /// The queued objects are already disposed; they are dropped, and their views go with this queue's view.
        /// </summary>
        public override void Dispose()
        {
            queue.Clear();
            base.Dispose();
        }
    }
}
