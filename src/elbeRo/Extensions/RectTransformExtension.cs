using UnityEngine;

namespace elbeRo.Extensions
{
	#region Class: RectTransformExtension

	public static class RectTransformExtension
	{
		/// <summary>
		/// The world position of a normalized point of the rectangle: (0, 0) is its bottom-left
		/// corner, (1, 1) its top-right corner.
		/// </summary>
		public static Vector3 ViewportPointToWorldPoint(this RectTransform rectTransform, Vector2 viewportPoint)
		{
			Rect rect = rectTransform.rect;
			var localPoint = new Vector3(
				Mathf.Lerp(rect.xMin, rect.xMax, viewportPoint.x),
				Mathf.Lerp(rect.yMin, rect.yMax, viewportPoint.y),
				0.0f);
			return rectTransform.TransformPoint(localPoint);
		}
	}

	#endregion
}
