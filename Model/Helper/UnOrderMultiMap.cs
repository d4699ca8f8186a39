using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// A key maps to the list of its values.
    /// </summary>
    public class UnOrderMultiMap<T, K> : Dictionary<T, List<K>>
    {
        public void Add(T t, K k)
        {
            if (!TryGetValue(t, out var list))
            {
                list = new List<K>();
                base.Add(t, list);
            }

            list.Add(k);
        }
    }
}
