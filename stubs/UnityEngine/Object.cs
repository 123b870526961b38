// Stand-in for the Unity engine: Object, base of every engine object. A destroyed object compares
// equal to null and converts to false; Instantiate copies, Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = string.Empty;
		internal bool destroyed;
		/// <summary>The object a sub-asset was made inside of (set by the asset loader and by copies).</summary>
		internal Object owner;

		public string name
		{
			get { return this is Component component && component.gameObject is GameObject go ? go.objectName : objectName; }
			set
			{
				if (this is Component component && component.gameObject is GameObject go)
				{
					go.objectName = value;
				}
				else
				{
					objectName = value;
				}
			}
		}

		public HideFlags hideFlags { get; set; }

		public override string ToString()
		{
			return destroyed ? "null" : name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return (other == null || other is Object) && this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		private static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			return ReferenceEquals(x, y) || (IsNull(x) && IsNull(y));
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		#region Instantiate

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Instantiate(original, null, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Cloner.Instantiate(original, parent, position, rotation);
		}

		#endregion

		#region Destroy

		/// <summary>Destroys the object (a GameObject with its children) at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj)
			{
				FrameLoop.ScheduleDestroy(obj, Time.time + Math.Max(0f, t));
			}
		}

		/// <summary>Keeps the object's root GameObject when another scene is loaded.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go)
			{
				Transform root = go.transform;
				while (root.parent != null)
				{
					root = root.parent;
				}
				root.gameObject.dontDestroyOnLoad = true;
			}
		}

		#endregion

		#region Find

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}

		/// <summary>Active scene GameObjects, or components of the type on them, in hierarchy order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in FrameLoop.SceneObjects())
			{
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
				foreach (Component component in go.components)
				{
					if (type.IsInstanceOfType(component))
					{
						found.Add(component);
					}
				}
			}
			return found.ToArray();
		}

		#endregion
	}
}
