// Stand-in for the Unity engine: RectTransform, a UI transform. Anchors and pivot sit in the
// parent's centre, so the anchored position is the local position's x and y.
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get; set; }

		/// <summary>The rectangle in local space around the pivot (its centre); its size is sizeDelta.</summary>
		public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
	}
}
