// Stand-in for the Unity engine: Debug (messages go to standard output) and Gizmos (there is no
// renderer, so nothing is drawn).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(Text(message));
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + Text(message));

		/// <summary>Without a renderer the line is not drawn.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

		private static string Text(object message) => message == null ? "Null" : message.ToString();
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		/// <summary>Without a renderer the sphere is not drawn.</summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
