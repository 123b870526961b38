// Stand-in for the Unity engine: Transform, position, rotation and scale in a hierarchy of
// GameObjects (local values stored, world values derived), with sibling order.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		#region Hierarchy

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount => children.Count;

		/// <summary>Moves under p (null: a scene root), keeping the world pose if asked; activity changes run the life cycle.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentTransform))
			{
				return;
			}
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			Detach();
			parentTransform = p;
			Siblings().Add(SiblingEntry);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				Vector3 parentScale = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			FrameLoop.ActiveChanged(gameObject, wasActive);
		}

		/// <summary>The list this transform is kept in: its parent's children, the scene roots, or none for a prefab root.</summary>
		private IList Siblings()
		{
			if (parentTransform != null)
			{
				return parentTransform.children;
			}
			return gameObject.isAsset ? new List<GameObject>() : FrameLoop.roots;
		}

		private object SiblingEntry => parentTransform != null ? this : gameObject;

		/// <summary>Takes the transform out of its parent's children (or the scene roots).</summary>
		internal void Detach()
		{
			Siblings().Remove(SiblingEntry);
			parentTransform = null;
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>The child with that name; "a/b" walks down.</summary>
		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				current = current.children.Find(c => c.name == part);
				if (current == null)
				{
					return null;
				}
			}
			return current;
		}

		public void SetSiblingIndex(int index)
		{
			IList siblings = Siblings();
			siblings.Remove(SiblingEntry);
			siblings.Insert(System.Math.Clamp(index, 0, siblings.Count), SiblingEntry);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		#endregion

		#region World space

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		/// <summary>
		/// The parent's scale and the local scale are multiplied component by component, and
		/// rotation is ignored. Unity derives lossyScale from the world matrix, so the two can
		/// differ under a rotated parent whose scale is not uniform.
		/// </summary>
		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			Vector3 unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(Divide(unrotated.x, localScale.x), Divide(unrotated.y, localScale.y), Divide(unrotated.z, localScale.z));
		}

		private static float Divide(float value, float by)
		{
			return by == 0f ? 0f : value / by;
		}

		#endregion
	}
}
