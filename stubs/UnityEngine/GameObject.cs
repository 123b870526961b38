// Stand-in for the Unity engine: GameObject, a named object in the scene (or a prefab asset) holding
// a Transform and components; activating it runs their life cycle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>Prefab assets (loaded by Resources) are not part of the scene: no life cycle runs on them.</summary>
		internal bool isAsset;
		internal bool dontDestroyOnLoad;

		public GameObject(string name) : this(name, false)
		{
			FrameLoop.roots.Add(this);
		}

		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			this.isAsset = isAsset;
			Attach(new Transform());
		}

		public Transform transform { get; internal set; }

		public GameObject gameObject => this;

		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>Runs Awake/OnEnable or OnDisable on the hierarchy when its active state in the scene changes.</summary>
		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			bool wasActive = activeInHierarchy;
			active = value;
			FrameLoop.ActiveChanged(this, wasActive);
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			if (component is Transform t)
			{
				transform = t;
				components.RemoveAll(c => c is Transform);
				components.Insert(0, t);
			}
			else
			{
				components.Add(component);
			}
		}

		#region Components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>On an active scene object the new component's Awake and OnEnable run at once.</summary>
		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType, true);
			Attach(component);
			FrameLoop.Activate(this, false);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default;
		}

		public Component GetComponent(Type type)
		{
			return components.Find(type.IsInstanceOfType);
		}

		public T[] GetComponents<T>()
		{
			var found = new List<T>();
			Collect(found, false, true);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default;
		}

		/// <summary>Components on this object and below, depth first; inactive objects only if asked.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, true, includeInactive);
			return found.ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found)
				{
					return found;
				}
			}
			return default;
		}

		private void Collect<T>(List<T> found, bool children, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			foreach (Component component in components)
			{
				if (component is T match)
				{
					found.Add(match);
				}
			}
			if (children)
			{
				foreach (Transform child in transform.children)
				{
					child.gameObject.Collect(found, true, includeInactive);
				}
			}
		}

		#endregion

		#region Messages

		/// <summary>Calls the named method (with no parameter or the value) on every MonoBehaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(methodName, value, options, false);
		}

		/// <summary>SendMessage to this object and all its active children.</summary>
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(methodName, parameter, options, true);
		}

		private void Deliver(string methodName, object value, SendMessageOptions options, bool children)
		{
			var receivers = new List<MonoBehaviour>();
			Collect(receivers, children, false);
			bool received = false;
			foreach (MonoBehaviour receiver in receivers)
			{
				received |= FrameLoop.SendMessage(receiver, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		#endregion

		/// <summary>The first active scene GameObject with that name, in hierarchy order.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in FrameLoop.SceneObjects())
			{
				if (go.name == name)
				{
					return go;
				}
			}
			return null;
		}
	}
}
