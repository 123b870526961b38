using UnityEngine;

namespace elbeRo.Extensions
{
	#region Class: RaycastHitExtension

	public static class RaycastHitExtension
	{
		/// <summary>
		/// The hit with the smallest distance; the array must not be empty.
		/// </summary>
		public static RaycastHit ClosestHit(this RaycastHit[] hits)
		{
			RaycastHit closest = hits[0];
			for (int i = 1; i < hits.Length; i++)
			{
				if (hits[i].distance < closest.distance)
				{
					closest = hits[i];
				}
			}
			return closest;
		}
	}

	#endregion
}
