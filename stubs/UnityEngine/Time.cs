// Stand-in for the Unity engine: Time, the game clock advanced by the frame loop.
namespace UnityEngine
{
	public static class Time
	{
		private static float frameDeltaTime;
		internal static bool inFixedStep;

		/// <summary>Seconds of game time since the last frame (the fixed step inside FixedUpdate).</summary>
		public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDeltaTime;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float time { get; private set; }

		public static float timeScale { get; set; } = 1f;

		public static int frameCount { get; private set; }

		internal static void BeginFrame(float unscaledDelta)
		{
			frameCount++;
			frameDeltaTime = unscaledDelta * timeScale;
			time += frameDeltaTime;
		}

		internal static void Reset()
		{
			frameDeltaTime = time = 0f;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			inFixedStep = false;
		}
	}
}
