using System;
using System.Collections.Generic;

namespace elbeRo.Pooling
{
	#region Class: ObjectPoolManager

	/// <summary>
	/// Pools of plain objects, one per type. Returned objects are reset and handed out again by
	/// the next CreateObject of their type.
	/// </summary>
	public static class ObjectPoolManager
	{
		private static readonly Dictionary<Type, Stack<IPoolObject>> pools = new Dictionary<Type, Stack<IPoolObject>>();

		/// <summary>
		/// Takes a pooled T, or a new one when the pool is empty, and runs onCreate (may be null) on
		/// it.
		/// </summary>
		public static T CreateObject<T>(Action<T> onCreate) where T : class, IPoolObject, new()
		{
			Stack<IPoolObject> pool;
			T result = pools.TryGetValue(typeof(T), out pool) && pool.Count > 0
				? (T)pool.Pop()
				: new T();

			if (onCreate != null)
			{
				onCreate(result);
			}
			return result;
		}

		/// <summary>
		/// Calls OnReturnedToPool on the object and keeps it for reuse.
		/// </summary>
		public static void ReturnObject(IPoolObject poolObject)
		{
			Stack<IPoolObject> pool;
			if (!pools.TryGetValue(poolObject.GetType(), out pool))
			{
				pool = new Stack<IPoolObject>();
				pools[poolObject.GetType()] = pool;
			}

			poolObject.OnReturnedToPool();
			pool.Push(poolObject);
		}
	}

	#endregion
}
