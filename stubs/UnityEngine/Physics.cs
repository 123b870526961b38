// Stand-in for the Unity engine: Physics with box colliders in world space (no physics engine).
// Raycasts test the enabled box colliders of active objects; each fixed step sends
// OnTriggerEnter to both objects when two colliders start to overlap, one of them is a trigger
// and one of them belongs to a Rigidbody (as Unity: two colliders without one never meet).
// Boxes are axis aligned: a rotated box counts as the box around it.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		[SerializeField]
		private bool m_IsTrigger;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }

		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

		/// <summary>The Rigidbody on this object or the nearest parent, or null.</summary>
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		/// <summary>Takes part in physics: enabled, on an active scene object.</summary>
		internal bool StandInLive => this && enabled && gameObject.activeInHierarchy;

		/// <summary>World-space centre and half size of the box.</summary>
		internal virtual void StandInBounds(out Vector3 center, out Vector3 extents)
		{
			center = transform.position;
			extents = Vector3.zero;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField]
		private Vector3 m_Center;

		[SerializeField]
		private Vector3 m_Size = Vector3.one;

		public Vector3 center { get => m_Center; set => m_Center = value; }

		public Vector3 size { get => m_Size; set => m_Size = value; }

		internal override void StandInBounds(out Vector3 center, out Vector3 extents)
		{
			center = transform.TransformPoint(m_Center);
			Vector3 half = Vector3.Scale(m_Size, transform.lossyScale) * 0.5f;
			Quaternion rotation = transform.rotation;
			Vector3 ax = rotation * new Vector3(half.x, 0f, 0f);
			Vector3 ay = rotation * new Vector3(0f, half.y, 0f);
			Vector3 az = rotation * new Vector3(0f, 0f, half.z);
			extents = new Vector3(
				Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
				Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
				Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
		}
	}

	public class Rigidbody : Component
	{
		[SerializeField]
		private bool m_IsKinematic;

		[SerializeField]
		private bool m_UseGravity = true;

		public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }

		/// <summary>Kept only: nothing falls.</summary>
		public bool useGravity { get => m_UseGravity; set => m_UseGravity = value; }
	}

	public static class Physics
	{
		/// <summary>Collider pairs that overlapped in the last fixed step.</summary>
		private static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>(PairComparer.Instance);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			bool found = false;
			foreach (RaycastHit hit in RaycastAll(new Ray(origin, direction), maxDistance, layerMask))
			{
				if (!found || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		/// <summary>Every collider on the ray within maxDistance on the mask's layers; not those the ray starts inside.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Colliders())
			{
				if ((layerMask & (1 << collider.gameObject.layer)) == 0)
				{
					continue;
				}
				collider.StandInBounds(out Vector3 center, out Vector3 extents);
				if (Intersect(ray, center - extents, center + extents, out float distance) && distance <= maxDistance)
				{
					hits.Add(new RaycastHit { collider = collider, distance = distance });
				}
			}
			return hits.ToArray();
		}

		/// <summary>Called by the frame loop once per fixed step, after FixedUpdate.</summary>
		internal static void StandInFixedStep()
		{
			List<Collider> colliders = Colliders();
			Vector3[] min = new Vector3[colliders.Count];
			Vector3[] max = new Vector3[colliders.Count];
			for (int i = 0; i < colliders.Count; i++)
			{
				colliders[i].StandInBounds(out Vector3 center, out Vector3 extents);
				min[i] = center - extents;
				max[i] = center + extents;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(PairComparer.Instance);
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Overlap(min[i], max[i], min[j], max[j]))
					{
						continue;
					}
					Rigidbody bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
					if ((bodyA != null && bodyA == bodyB) || !(a.isTrigger || b.isTrigger) || (bodyA == null && bodyB == null))
					{
						continue;
					}
					now.Add((a, b));
					if (!overlapping.Contains((a, b)))
					{
						entered.Add((a, b));
					}
				}
			}
			overlapping = now;
			foreach ((Collider a, Collider b) in entered)
			{
				if (a.StandInLive && b.StandInLive)
				{
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		internal static void StandInReset() => overlapping.Clear();

		private static List<Collider> Colliders()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (BoxCollider collider in Object.FindObjectsOfType<BoxCollider>())
			{
				if (collider.StandInLive)
				{
					colliders.Add(collider);
				}
			}
			return colliders;
		}

		private static bool Overlap(Vector3 minA, Vector3 maxA, Vector3 minB, Vector3 maxB) =>
			minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y && minA.z < maxB.z && minB.z < maxA.z;

		/// <summary>Slab test of a ray against an axis-aligned box; false when the ray starts inside.</summary>
		private static bool Intersect(Ray ray, Vector3 min, Vector3 max, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = ray.origin[axis], d = ray.direction[axis];
				if (Mathf.Abs(d) < 1e-9f)
				{
					if (o < min[axis] || o > max[axis])
					{
						distance = 0f;
						return false;
					}
					continue;
				}
				float t1 = (min[axis] - o) / d, t2 = (max[axis] - o) / d;
				if (t1 > t2)
				{
					(t1, t2) = (t2, t1);
				}
				if (t1 > near)
				{
					near = t1;
				}
				far = Mathf.Min(far, t2);
			}
			distance = near;
			return near <= far && near >= 0f;
		}

		/// <summary>Pairs in either order, compared by reference, so destroyed colliders never match each other.</summary>
		private sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
		{
			internal static readonly PairComparer Instance = new PairComparer();

			public bool Equals((Collider, Collider) x, (Collider, Collider) y) =>
				(ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2))
				|| (ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1));

			public int GetHashCode((Collider, Collider) pair) =>
				RuntimeHelpers.GetHashCode(pair.Item1) ^ RuntimeHelpers.GetHashCode(pair.Item2);
		}
	}
}
