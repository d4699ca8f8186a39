/*
 * Lazily created singleton pool that keeps one ComponentQueue per exact runtime type. Fetch
 * returns a queued instance if one exists and otherwise creates a new one with
 * Activator.CreateInstance. Recycle files an object under obj.GetType() and creates that type's
 * queue on first use. Neither Fetch nor Recycle resets an object's fields. Dispose disposes every
 * queue and nulls the singleton, so the next Instance access builds a fresh pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Hotfix
{
	/// <summary>
	/// Component池，减少GC
	/// </summary>
	public class ObjectPool: Object
	{
		private static ObjectPool instance;
		
		public readonly Dictionary<Type, ComponentQueue> dictionary = new Dictionary<Type, ComponentQueue>();
		
		public ObjectPool()
		{
			if (Model.Define.UnityEditor)
			{
				if (ViewGo != null)
				{
					this.ViewGo.name = "Hotfix_ObjectPool";
				}
			}
		}
		
		public static ObjectPool Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ObjectPool();
				}

				return instance;
			}
		}

		public Object Fetch(Type type)
		{

			Object component;
			ComponentQueue queue;

			if (!this.dictionary.TryGetValue(type, out queue)) //池中如果没此类型的变量则新建一个
			{
				// Activator.CreateInstance needs a public parameterless constructor on the type.
				component = (Object)Activator.CreateInstance(type);
			}
			else if (queue.Count == 0) //池中没有则新建一个，有则取出
			{
				component = (Object)Activator.CreateInstance(type);
			}
			else
			{
				component = queue.Dequeue();
			}
			return component;
		}

		public T Fetch<T>() where T : Object
		{
			T t = (T)this.Fetch(typeof(T));
			return t;
		}

		public void Recycle(Object obj)
		{
			// Objects are keyed by their exact runtime type, so a recycled subclass instance is
			// never returned by a Fetch of its base type.
			Type type = obj.GetType();

			ComponentQueue queue;
			if (!this.dictionary.TryGetValue(type, out queue)) //池中如果没此类型的变量则新建一个队列
			{
				queue = new ComponentQueue(type.Name);
				if (Model.Define.UnityEditor)
				{
					if (queue.ViewGo != null)
					{
						queue.ViewGo.transform.SetParent(ViewGo.transform);
						queue.ViewGo.name = type.Name + "s";
					}
				}

				this.dictionary.Add(type, queue);
			}

			if (Model.Define.UnityEditor)
			{
				if (obj.ViewGo != null)
				{
					obj.ViewGo.transform.SetParent(queue.ViewGo.transform);
				}
			}

			queue.Enqueue(obj);
		}

		public void Clear()
		{
			foreach (KeyValuePair<Type, ComponentQueue> kv in this.dictionary)
			{
				kv.Value.Dispose();
			}
			this.dictionary.Clear();
		}

		public override void Dispose()
		{
			foreach (KeyValuePair<Type, ComponentQueue> kv in this.dictionary)
			{
				kv.Value.Dispose();
			}
			this.dictionary.Clear();
			instance = null;
		}
	}
}
