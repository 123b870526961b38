// Stand-in for the Unity engine: the small geometry value types Rect, Ray, RaycastHit and
// LayerMask.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>A 2D rectangle from its corner (x, y) and its size.</summary>
	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin => x;
		public float yMin => y;
		public float xMax => x + width;
		public float yMax => y + height;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture,
			"(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	public struct Ray
	{
		private Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get; set; }

		/// <summary>Always of unit length.</summary>
		public Vector3 direction => m_Direction;
	}

	public struct RaycastHit
	{
		public float distance { get; set; }
		public Collider collider { get; internal set; }

		/// <summary>The body the collider belongs to (on its object or a parent), or null.</summary>
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;

		/// <summary>The body's transform when there is one, else the collider's.</summary>
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				return body != null ? body.transform : collider != null ? collider.transform : null;
			}
		}
	}

	/// <summary>A bit per layer; converts to and from int.</summary>
	[Serializable]
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int intVal) => new LayerMask { value = intVal };
	}
}
