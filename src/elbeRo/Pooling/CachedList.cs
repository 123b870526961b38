using System;
using System.Collections.Generic;

namespace elbeRo.Pooling
{
	#region Class: CachedList

	/// <summary>
	/// A pooled List. Take one with Get (or new) inside a using block; Dispose clears it and gives
	/// it back to the pool.
	/// </summary>
	public class CachedList<T> : List<T>, IDisposable
	{
		private static readonly Stack<CachedList<T>> pool = new Stack<CachedList<T>>();

		public CachedList()
		{
		}

		public static CachedList<T> Get()
		{
			return pool.Count > 0 ? pool.Pop() : new CachedList<T>();
		}

		public void Dispose()
		{
			Clear();
			pool.Push(this);
		}
	}

	#endregion
}
