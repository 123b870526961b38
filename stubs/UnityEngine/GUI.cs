// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout, their scopes, options,
// styles and skin). Nothing is drawn: each OnGUI pass records what it showed ("label: X",
// "button: Y"), and a button clicked by the host (StandIn.ClickGui) returns true once in the
// next pass ("label#n" clicks the n-th button with that label in the pass). Layout options and
// styles have no effect.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		private static List<string> currentPass = new List<string>();
		private static List<string> lastPass = new List<string>();
		private static string pendingClick;
		private static int pendingIndex;
		private static GUISkin currentSkin;

		/// <summary>Tint for the following controls.</summary>
		public static Color color { get; set; } = Color.white;

		public static GUISkin skin => currentSkin ? currentSkin : currentSkin = ScriptableObject.CreateInstance<GUISkin>();

		/// <summary>What the last complete OnGUI pass drew, in order.</summary>
		internal static IReadOnlyList<string> StandInLastPass => lastPass;

		internal static void StandInBeginPass() => currentPass = new List<string>();

		/// <summary>Ends the pass; a click nobody answered in it is dropped.</summary>
		internal static void StandInEndPass()
		{
			lastPass = currentPass;
			pendingClick = null;
		}

		/// <summary>"label#n" (n from 1) is the n-th button with that label in a pass, else the first.</summary>
		internal static void StandInClick(string label)
		{
			int hash = label.LastIndexOf('#');
			bool indexed = hash > 0 && int.TryParse(label.Substring(hash + 1), out pendingIndex) && pendingIndex > 0;
			pendingClick = indexed ? label.Substring(0, hash) : label;
			pendingIndex = indexed ? pendingIndex : 1;
		}

		internal static void StandInReset()
		{
			currentPass = new List<string>();
			lastPass = new List<string>();
			pendingClick = null;
			color = Color.white;
		}

		internal static void Record(string entry) => currentPass.Add(entry);

		/// <summary>True when the host clicked this label; the click is used up.</summary>
		internal static bool TakeClick(string text)
		{
			if (pendingClick == null || pendingClick != text || --pendingIndex > 0)
			{
				return false;
			}
			pendingClick = null;
			return true;
		}
	}

	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Record("label: " + text);

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.Record("button: " + text);
			return GUI.TakeClick(text);
		}

		/// <summary>One button per text, the selected one shown as "[text]"; a click selects its index.</summary>
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
			{
				GUI.Record(i == selected ? "button: [" + texts[i] + "]" : "button: " + texts[i]);
				if (GUI.TakeClick(texts[i]))
				{
					result = i;
				}
			}
			return result;
		}

		public static GUILayoutOption Width(float width) => new GUILayoutOption();

		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		public class HorizontalScope : IDisposable
		{
			public HorizontalScope(params GUILayoutOption[] options) { }
			public HorizontalScope(GUIStyle style, params GUILayoutOption[] options) { }
			public void Dispose() { }
		}

		public class VerticalScope : IDisposable
		{
			public VerticalScope(params GUILayoutOption[] options) { }
			public VerticalScope(GUIStyle style, params GUILayoutOption[] options) { }
			public void Dispose() { }
		}

		/// <summary>Nothing scrolls, so the position stays where the caller put it.</summary>
		public class ScrollViewScope : IDisposable
		{
			public ScrollViewScope(Vector2 scrollPosition, params GUILayoutOption[] options) { this.scrollPosition = scrollPosition; }
			public Vector2 scrollPosition { get; set; }
			public void Dispose() { }
		}
	}

	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public sealed class GUIStyle
	{
		public static implicit operator GUIStyle(string str) => new GUIStyle();
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box { get; } = new GUIStyle();
		public GUIStyle window { get; } = new GUIStyle();
	}
}
