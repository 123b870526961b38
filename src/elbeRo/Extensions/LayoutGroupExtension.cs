using elbeRo.Pooling;
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.Extensions
{
	#region Class: LayoutGroupExtension

	public static class LayoutGroupExtension
	{
		/// <summary>
		/// Removes the active items with a T component below the layout group: destroyed when
		/// destroy is true, else returned to the <see cref="GameObjectPool"/>. Inactive objects, such
		/// as a hidden item template, stay.
		/// </summary>
		public static void ClearItems<T>(this LayoutGroup layoutGroup, bool destroy) where T : Component
		{
			T[] items = layoutGroup.GetComponentsInChildren<T>();
			for (int i = 0; i < items.Length; i++)
			{
				GameObject item = items[i].gameObject;
				if (item == layoutGroup.gameObject)
				{
					continue;
				}
				if (destroy)
				{
					Object.Destroy(item);
				}
				else
				{
					GameObjectPool.ReturnToPool(item);
				}
			}
		}
	}

	#endregion
}
