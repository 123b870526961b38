// Stand-in for the Unity engine: the player loop. Runs one frame (Start, fixed steps, Update,
// coroutines, LateUpdate, OnGUI, end of frame, pending destroys) and the life cycle of scene objects;
// life-cycle methods are found by reflection as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class FrameLoop
	{
		/// <summary>Scene root GameObjects in hierarchy order.</summary>
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly List<(Object target, float time)> pendingDestroys = new List<(Object, float)>();
		private static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		private static float fixedTime;

		#region Frame

		internal static void Frame(float deltaTime)
		{
			Time.BeginFrame(deltaTime);
			Input.StandInBeginFrame();
			// Objects made during the frame join on the next one. Start comes before the first FixedUpdate, as in Unity.
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (!behaviour.started && behaviour.enabledState)
				{
					behaviour.started = true;
					if (Call(behaviour, "Start") is IEnumerator routine)
					{
						behaviour.StartCoroutine(routine);
					}
				}
			}
			fixedTime += Time.deltaTime;
			while (Time.fixedDeltaTime > 0f && fixedTime + 1e-5f >= Time.fixedDeltaTime)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Run(behaviours, "FixedUpdate");
				Physics.StandInFixedStep();
				Time.inFixedStep = false;
			}
			Run(behaviours, "Update");
			ResumeCoroutines(false);
			Run(behaviours, "LateUpdate");
			GUI.StandInBeginPass();
			Run(behaviours, "OnGUI");
			GUI.StandInEndPass();
			ResumeCoroutines(true);
			DestroyPending();
		}

		private static void Run(List<MonoBehaviour> behaviours, string method)
		{
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.started && behaviour.enabledState)
				{
					Call(behaviour, method);
				}
			}
		}

		/// <summary>MonoBehaviours of the active scene objects, in hierarchy order.</summary>
		internal static List<MonoBehaviour> Behaviours()
		{
			var behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component component in go.components)
				{
					if (component is MonoBehaviour behaviour)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			return behaviours;
		}

		/// <summary>Scene GameObjects depth first in hierarchy order (inactive ones and their children only if asked).</summary>
		internal static List<GameObject> SceneObjects(bool includeInactive = false)
		{
			var found = new List<GameObject>();
			foreach (GameObject root in roots)
			{
				Gather(root, found, includeInactive);
			}
			return found;
		}

		private static void Gather(GameObject go, List<GameObject> found, bool includeInactive)
		{
			if (includeInactive || go.activeSelf)
			{
				found.Add(go);
				foreach (Transform child in go.transform.children)
				{
					Gather(child.gameObject, found, includeInactive);
				}
			}
		}

		internal static void Clear()
		{
			coroutines.Clear();
			pendingDestroys.Clear();
			fixedTime = 0f;
		}

		#endregion

		#region Life cycle

		/// <summary>Awake (once) and OnEnable for the components of an active scene object, and its children if asked.</summary>
		internal static void Activate(GameObject go, bool children)
		{
			if (go.isAsset || !go.activeInHierarchy)
			{
				return;
			}
			foreach (Component component in go.components.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					return;
				}
				if (component is MonoBehaviour behaviour && !behaviour.destroyed)
				{
					if (!behaviour.awoken)
					{
						behaviour.awoken = true;
						Call(behaviour, "Awake");
					}
					Refresh(behaviour);
				}
			}
			if (children)
			{
				foreach (Transform child in go.transform.children.ToArray())
				{
					Activate(child.gameObject, true);
				}
			}
		}

		/// <summary>OnDisable for the enabled components of the hierarchy; their coroutines stop.</summary>
		private static void Deactivate(GameObject go)
		{
			foreach (Component component in go.components.ToArray())
			{
				if (component is MonoBehaviour behaviour)
				{
					StopCoroutines(behaviour);
					Refresh(behaviour);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					Deactivate(child.gameObject);
				}
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (go.isAsset || go.destroyed)
			{
				return;
			}
			bool active = go.activeInHierarchy;
			if (active && !wasActive)
			{
				Activate(go, true);
			}
			else if (!active && wasActive)
			{
				Deactivate(go);
			}
		}

		/// <summary>Runs OnEnable or OnDisable when whether the behaviour is awake, active and enabled has changed.</summary>
		internal static void Refresh(MonoBehaviour behaviour)
		{
			GameObject go = behaviour.gameObject;
			bool enabled = behaviour.awoken && !behaviour.destroyed && behaviour.isEnabled && go != null && !go.isAsset && go.activeInHierarchy;
			if (enabled != behaviour.enabledState)
			{
				behaviour.enabledState = enabled;
				Call(behaviour, enabled ? "OnEnable" : "OnDisable");
			}
		}

		/// <summary>A ScriptableObject was created, loaded or copied.</summary>
		internal static void Created(ScriptableObject instance)
		{
			Call(instance, "Awake");
			Call(instance, "OnEnable");
		}

		/// <summary>OnApplicationPause(true) and OnApplicationQuit to every script, then everything is destroyed.</summary>
		internal static void Quit()
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.awoken)
				{
					SendMessage(behaviour, "OnApplicationPause", true);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.awoken)
				{
					Call(behaviour, "OnApplicationQuit");
				}
			}
			DestroyAll();
		}

		/// <summary>Destroys every scene object, also those kept across scene loads (and what their OnDestroy makes).</summary>
		internal static void DestroyAll()
		{
			for (int pass = 0; pass < 10 && roots.Count > 0; pass++)
			{
				foreach (GameObject root in roots.ToArray())
				{
					DestroyNow(root);
				}
			}
			roots.Clear();
		}

		#endregion

		#region Destroy

		internal static void ScheduleDestroy(Object target, float time)
		{
			pendingDestroys.Add((target, time));
		}

		private static void DestroyPending()
		{
			while (true)
			{
				List<(Object target, float time)> due = pendingDestroys.FindAll(p => p.time <= Time.time);
				if (due.Count == 0)
				{
					return;
				}
				pendingDestroys.RemoveAll(p => p.time <= Time.time);
				foreach ((Object target, float _) in due)
				{
					DestroyNow(target);
				}
			}
		}

		/// <summary>OnDisable and OnDestroy, then the object (a GameObject with its children) counts as destroyed.</summary>
		internal static void DestroyNow(Object target)
		{
			if (!target)
			{
				return;
			}
			switch (target)
			{
				case GameObject go:
					var tree = new List<GameObject>();
					Gather(go, tree, true);
					foreach (GameObject g in tree)
					{
						Array.ForEach(g.components.ToArray(), c => Disable(c as MonoBehaviour));
					}
					foreach (GameObject g in tree)
					{
						foreach (Component component in g.components.ToArray())
						{
							if (component is MonoBehaviour behaviour && behaviour.awoken)
							{
								Call(behaviour, "OnDestroy");
							}
						}
					}
					go.transform.Detach();
					foreach (GameObject g in tree)
					{
						g.destroyed = true;
						g.components.ForEach(c => c.destroyed = true);
					}
					break;
				case Transform transform:
					Debug.LogError("Can't destroy Transform component of '" + transform.name + "'. Destroy the GameObject instead.");
					break;
				case Component component:
					var script = component as MonoBehaviour;
					Disable(script);
					if (script != null && script.awoken)
					{
						Call(script, "OnDestroy");
					}
					component.gameObject.components.RemoveAll(c => ReferenceEquals(c, component));
					component.destroyed = true;
					break;
				default:
					Call(target, "OnDisable");
					Call(target, "OnDestroy");
					target.destroyed = true;
					break;
			}
		}

		private static void Disable(MonoBehaviour behaviour)
		{
			if (behaviour != null)
			{
				StopCoroutines(behaviour);
				if (behaviour.enabledState)
				{
					behaviour.enabledState = false;
					Call(behaviour, "OnDisable");
				}
			}
		}

		#endregion

		#region Coroutines

		/// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
		internal static void Step(Coroutine coroutine)
		{
			while (!coroutine.done)
			{
				if (coroutine.stack.Count == 0)
				{
					coroutine.done = true;
					// Whoever waits for this coroutine goes on in the same frame.
					foreach (Coroutine waiting in coroutines.ToArray())
					{
						if (!waiting.done && ReferenceEquals(waiting.waitingFor, coroutine))
						{
							Step(waiting);
						}
					}
					return;
				}
				IEnumerator top = coroutine.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Report(e);
					coroutine.done = true;
					return;
				}
				if (!moved)
				{
					coroutine.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					coroutine.stack.Push(nested);
					continue;
				}
				if (current is Coroutine awaited && awaited.done)
				{
					continue;
				}
				coroutine.waitingFor = current;
				coroutine.yieldFrame = Time.frameCount;
				if (current is WaitForSeconds wait)
				{
					coroutine.resumeTime = Time.time + wait.seconds;
				}
				return;
			}
		}

		/// <summary>Resumes the coroutines whose wait is over (at the end of the frame: those waiting for it).</summary>
		private static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				object waitingFor = coroutine.waitingFor;
				bool ready;
				if (endOfFrame || waitingFor is WaitForEndOfFrame)
				{
					ready = endOfFrame && waitingFor is WaitForEndOfFrame;
				}
				else
				{
					ready = coroutine.yieldFrame < Time.frameCount
						&& (waitingFor is WaitForSeconds ? Time.time >= coroutine.resumeTime
							: !(waitingFor is Coroutine awaited) || awaited.done);
				}
				if (ready && !coroutine.done)
				{
					Step(coroutine);
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in coroutines)
			{
				if (ReferenceEquals(coroutine.owner, owner))
				{
					coroutine.done = true;
				}
			}
		}

		#endregion

		#region Reflection

		/// <summary>Calls a parameterless method of that name (any visibility, inherited too) if the object's class has one.</summary>
		internal static object Call(Object target, string method)
		{
			MethodInfo info = FindMethod(target.GetType(), method, false);
			return info == null ? null : Invoke(info, target, null);
		}

		/// <summary>Calls the named method with the value (or without, if it takes none); false if there is none.</summary>
		internal static bool SendMessage(MonoBehaviour receiver, string method, object value)
		{
			MethodInfo info = FindMethod(receiver.GetType(), method, true);
			if (info == null)
			{
				return false;
			}
			object result = Invoke(info, receiver, info.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine)
			{
				receiver.StartCoroutine(routine);
			}
			return true;
		}

		private static MethodInfo FindMethod(Type type, string name, bool oneParameter)
		{
			if (!methods.TryGetValue((type, name, oneParameter), out MethodInfo found))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(flags))
					{
						int count = m.GetParameters().Length;
						if (m.Name == name && (count == 0 || (oneParameter && count == 1)) && !m.IsGenericMethodDefinition)
						{
							found = m;
							break;
						}
					}
				}
				methods[(type, name, oneParameter)] = found;
			}
			return found;
		}

		/// <summary>Like Unity, an exception in a script is logged and the frame goes on.</summary>
		private static object Invoke(MethodInfo method, object target, object[] arguments)
		{
			try
			{
				return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
			catch (Exception e)
			{
				Report(e);
				return null;
			}
		}

		/// <summary>Runs an event-system call; an exception is logged like one in a script.</summary>
		internal static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		/// <summary>Logs the exception with the script's part of the stack (without the reflection and loop frames).</summary>
		private static void Report(Exception e)
		{
			var lines = new List<string>();
			foreach (string line in e.ToString().Split('\n'))
			{
				if (!line.Contains("System.Reflection.") && !line.Contains("InvokeStub_") && !line.Contains("UnityEngine.FrameLoop."))
				{
					lines.Add(line.TrimEnd('\r'));
				}
			}
			Debug.LogError(string.Join("\n", lines));
		}

		#endregion
	}
}
