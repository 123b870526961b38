// Stand-in for the Unity engine: StandIn, what the host and the tests use to play Unity's part:
// run frames, pass input (keys, touches, taps on named objects, IMGUI clicks) and read what the
// screen shows.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class StandIn
	{
		/// <summary>Destroys every object (also DontDestroyOnLoad ones), forgets loaded assets, resets time, input and GUI.</summary>
		public static void Reset()
		{
			FrameLoop.DestroyAll();
			FrameLoop.Clear();
			Resources.Clear();
			Time.Reset();
			Input.StandInReset();
			GUI.StandInReset();
			Physics.StandInReset();
			PlayerPrefs.StandInReload();
		}

		/// <summary>One frame: Start for new scripts, fixed steps, Update, coroutines, LateUpdate, OnGUI, end of frame, destroys.</summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			FrameLoop.Frame(deltaTime);
		}

		/// <summary>Frames of deltaTime each until that many seconds have passed.</summary>
		public static void RunSeconds(float seconds, float deltaTime = 1f / 60f)
		{
			int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-3);
			for (int i = 0; i < frames; i++)
			{
				Frame(deltaTime);
			}
		}

		/// <summary>The key is down in the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.StandInPressKey(key);
		}

		/// <summary>The touch is in Input.touches in the next frame.</summary>
		public static void AddTouch(Touch touch)
		{
			Input.StandInAddTouch(touch);
		}

		/// <summary>One finger put down at start, moved by delta over three frames and lifted (five frames).</summary>
		public static void Swipe(Vector2 start, Vector2 delta)
		{
			const int moves = 3;
			var step = new Vector2(delta.x / moves, delta.y / moves);
			AddTouch(new Touch { fingerId = 0, position = start, phase = TouchPhase.Began });
			Frame();
			for (int i = 1; i <= moves; i++)
			{
				AddTouch(new Touch { fingerId = 0, position = new Vector2(start.x + step.x * i, start.y + step.y * i), phase = TouchPhase.Moved });
				Frame();
			}
			AddTouch(new Touch { fingerId = 0, position = new Vector2(start.x + delta.x, start.y + delta.y), phase = TouchPhase.Ended });
			Frame();
		}

		/// <summary>
		/// OnPointerClick to the enabled click handlers of the first active GameObject with that name, or of its
		/// nearest parent that has some (as the event system bubbles); false if there is no such GameObject.
		/// </summary>
		public static bool Tap(string gameObjectName)
		{
			GameObject go = Find(gameObjectName);
			if (go == null)
			{
				return false;
			}
			var eventData = new PointerEventData();
			foreach (IPointerClickHandler handler in Handlers<IPointerClickHandler>(go))
			{
				FrameLoop.Guard(() => handler.OnPointerClick(eventData));
			}
			return true;
		}

		/// <summary>The enabled components of type T on the object, else on its nearest parent that has some.</summary>
		private static List<T> Handlers<T>(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				var handlers = new List<T>();
				foreach (T handler in t.GetComponents<T>())
				{
					if (!(handler is Behaviour behaviour) || behaviour.enabled)
					{
						handlers.Add(handler);
					}
				}
				if (handlers.Count > 0)
				{
					return handlers;
				}
			}
			return new List<T>();
		}

		/// <summary>The IMGUI button with that label returns true in the next OnGUI pass.</summary>
		public static void ClickGui(string label)
		{
			GUI.StandInClick(label);
		}

		/// <summary>"text: ..." for every active and enabled UI Text in hierarchy order, then what the last OnGUI pass drew.</summary>
		public static IList<string> Screen()
		{
			var lines = new List<string>();
			foreach (GameObject go in FrameLoop.SceneObjects())
			{
				foreach (Component component in go.components)
				{
					if (component is Text text && text.enabled)
					{
						lines.Add("text: " + text.text);
					}
				}
			}
			lines.AddRange(GUI.StandInLastPass);
			return lines;
		}

		/// <summary>The first active GameObject with that name.</summary>
		public static GameObject Find(string name)
		{
			return GameObject.Find(name);
		}

		/// <summary>The application ends: OnApplicationPause(true) and OnApplicationQuit to every script, then all objects are destroyed.</summary>
		public static void Quit()
		{
			FrameLoop.Quit();
		}
	}
}
