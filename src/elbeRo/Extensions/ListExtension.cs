using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Extensions
{
	#region Class: ListExtension

	public static class ListExtension
	{
		/// <summary>
		/// A random element, or the default value for an empty list.
		/// </summary>
		public static T RandomElement<T>(this IList<T> list)
		{
			return list.Count > 0 ? list[Random.Range(0, list.Count)] : default(T);
		}
	}

	#endregion
}
