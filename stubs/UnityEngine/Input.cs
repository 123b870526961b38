// Stand-in for the Unity engine: Input and Touch. The keys and touches come from the host and
// the tests (StandIn.PressKey, StandIn.AddTouch) and count for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		private static readonly List<KeyCode> queuedKeys = new List<KeyCode>();
		private static readonly List<Touch> queuedTouches = new List<Touch>();
		private static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static Touch[] currentTouches = new Touch[0];

		/// <summary>A pressed key is down in the frame after the press.</summary>
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static Touch[] touches => (Touch[])currentTouches.Clone();

		internal static void StandInPressKey(KeyCode key) => queuedKeys.Add(key);

		internal static void StandInAddTouch(Touch touch) => queuedTouches.Add(touch);

		/// <summary>Called by the frame loop at the start of every frame: the queued input becomes this frame's.</summary>
		internal static void StandInBeginFrame()
		{
			keysDown = new HashSet<KeyCode>(queuedKeys);
			queuedKeys.Clear();
			currentTouches = queuedTouches.ToArray();
			queuedTouches.Clear();
		}

		internal static void StandInReset()
		{
			queuedKeys.Clear();
			queuedTouches.Clear();
			keysDown = new HashSet<KeyCode>();
			currentTouches = new Touch[0];
		}
	}
}
