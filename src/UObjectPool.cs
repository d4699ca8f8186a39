/*
 * Abstract pool of Unity object clones, grouped by key. Each key has one source object, set
 * through SetSrouceObj. New takes an idle clone from that key's queue, or instantiates the source
 * when the queue is empty, then marks the clone busy and calls OnNew. Free returns a busy clone to
 * a queue and calls OnFree. Dispose destroys busy clones, idle clones and sources alike.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix
{
    /// <summary>
    /// Unity对象池
    /// </summary>
    /// <typeparam name="Tkey"></typeparam>
    /// <typeparam name="T"></typeparam>
    public abstract class UObjectPool<Tkey, T> where T : UnityEngine.Object
    {
        /// <summary>
        /// 池子里对象字典
        /// </summary>
        protected Dictionary<Tkey, T> sourceObjects = new Dictionary<Tkey, T>();

        /// <summary>
        /// 对象池(存放未使用)
        /// </summary>
        protected Dictionary<Tkey, Queue<T>> pools = new Dictionary<Tkey, Queue<T>>();

        /// <summary>
        /// 使用中（存放已取出）
        /// </summary>
        protected HashSet<T> busy = new HashSet<T>();


        /// <summary>
        /// 当对象被取出
        /// </summary>
        /// <param name="obj"></param>
        public abstract void OnNew(T obj);

        /// <summary>
        /// 当对象被释放
        /// </summary>
        /// <param name="obj"></param>
        public abstract void OnFree(T obj);

        /// <summary>
        /// 设置池子里的对象
        /// </summary>
        /// <param name="key"></param>
        /// <param name="source"></param>
        public virtual void SetSrouceObj(Tkey key, T source)
        {
            // The first source set for a key stays; later calls with the same key are ignored.
            if (!sourceObjects.ContainsKey(key))
            {
                sourceObjects.Add(key, source);
            }
        }


        /// <summary>
        /// 销毁对象池
        /// </summary>
        public virtual void Dispose()
        {
            foreach (var i in busy)
            {
                i.Destroy();
            }
            busy.Clear();
            foreach (var pair in pools)
            {
                var v = pair.Value;
                foreach (var i in v)
                {
                    i.Destroy();
                }
                v.Clear();
            }
            pools.Clear();

            foreach (var i in sourceObjects.Values)
            {
                i.Destroy();
            }
            sourceObjects.Clear();
        }

        /// <summary>
        /// 实例一个对象
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public T New(Tkey key)
        {
            Queue<T> ui;
            if (!pools.TryGetValue(key, out ui))
            {
                // A key's queue is created on the first New for that key.
                ui = pools[key] = new Queue<T>();
            }
            if (ui.Count == 0)
            {
                // A key with no source throws KeyNotFoundException here. Example: the first
                // New("a") instantiates one clone; after Free("a", clone), the next New("a")
                // reuses that clone without instantiating.
                ui.Enqueue(UnityEngine.Object.Instantiate(sourceObjects[key]));
            }
            var o = ui.Dequeue();
            // busy is a single set shared by all keys.
            busy.Add(o);
            OnNew(o);
            return o;
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        /// <param name="key"></param>
        /// <param name="obj"></param>
        public void Free(Tkey key, T obj)
        {
            if (!busy.Contains(obj))
            {
                throw new ArgumentException("obj对象未在使用列表中", "obj");
            }
            Queue<T> pool;
            // The key given decides which queue obj joins. A key for which New was never called
            // throws here, and obj then stays in busy.
            if (pools.TryGetValue(key, out pool))
            {
                pool.Enqueue(obj);
                busy.Remove(obj);
                OnFree(obj);
            }
            else
            {
                throw new Exception(string.Format("Pool找不到 key: {0}", key));
            }
        }
    }

}
