using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Pooling
{
	#region Class: GameObjectPool

	/// <summary>
	/// Reuses copies of prefabs. Returned copies are told "OnReturnedToPool" (BroadcastMessage),
	/// deactivated and handed out again by the next Instantiate of the same prefab.
	/// </summary>
	public static class GameObjectPool
	{
		private static readonly Dictionary<GameObject, List<GameObject>> freeCopies = new Dictionary<GameObject, List<GameObject>>();
		private static readonly Dictionary<GameObject, GameObject> prefabOfCopy = new Dictionary<GameObject, GameObject>();

		/// <summary>
		/// A copy of original under parent. Position and rotation are in world space; when left
		/// null they, and the scale, are the original's (relative to parent). The copy has the
		/// original's active state. Returns null for a missing original.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Transform parent = null, Vector3? position = null, Quaternion? rotation = null, Vector3? scale = null)
		{
			if (!original)
			{
				return null;
			}

			Transform source = original.transform;
			Vector3 worldPosition = position ?? (parent ? parent.TransformPoint(source.localPosition) : source.localPosition);
			Quaternion worldRotation = rotation ?? (parent ? parent.rotation * source.localRotation : source.localRotation);

			GameObject copy = TakeFreeCopy(original);
			if (copy)
			{
				Transform target = copy.transform;
				target.parent = parent;
				target.position = worldPosition;
				target.rotation = worldRotation;
				target.localScale = scale ?? source.localScale;
				copy.SetActive(original.activeSelf);
			}
			else
			{
				copy = Object.Instantiate(original, worldPosition, worldRotation, parent);
				prefabOfCopy[copy] = original;
				if (scale.HasValue)
				{
					copy.transform.localScale = scale.Value;
				}
			}
			return copy;
		}

		/// <summary>
		/// Gives a copy back: "OnReturnedToPool" is sent to it and its children, then it is
		/// deactivated. Null and already returned copies are ignored.
		/// </summary>
		public static void ReturnToPool(GameObject instance)
		{
			if (!instance)
			{
				return;
			}

			GameObject original;
			List<GameObject> free = null;
			if (prefabOfCopy.TryGetValue(instance, out original))
			{
				if (!freeCopies.TryGetValue(original, out free))
				{
					free = new List<GameObject>();
					freeCopies[original] = free;
				}
				if (free.Contains(instance))
				{
					return;
				}
			}

			instance.BroadcastMessage("OnReturnedToPool", null, SendMessageOptions.DontRequireReceiver);
			instance.SetActive(false);

			// An object that did not come from the pool is only deactivated.
			if (free != null)
			{
				free.Add(instance);
			}
		}

		private static GameObject TakeFreeCopy(GameObject original)
		{
			List<GameObject> free;
			if (freeCopies.TryGetValue(original, out free))
			{
				while (free.Count > 0)
				{
					GameObject copy = free[free.Count - 1];
					free.RemoveAt(free.Count - 1);
					// Copies destroyed meanwhile, for example by a scene load, are dropped.
					if (copy)
					{
						return copy;
					}
					prefabOfCopy.Remove(copy);
				}
			}
			return null;
		}
	}

	#endregion
}
