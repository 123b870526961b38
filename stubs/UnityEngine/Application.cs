// Stand-in for the Unity engine: Application (always playing; the device language comes from
// the environment variable EXPLORERS_SYSTEM_LANGUAGE, else English) and Handheld (the OS
// activity indicator, only remembered).
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying => true;

		public static SystemLanguage systemLanguage =>
			Enum.TryParse(Environment.GetEnvironmentVariable("EXPLORERS_SYSTEM_LANGUAGE"), true, out SystemLanguage language)
				? language : SystemLanguage.English;
	}

	public static class Handheld
	{
		/// <summary>Whether the activity indicator is showing (for the host and the tests).</summary>
		internal static bool StandInActivityIndicator { get; private set; }

		public static void StartActivityIndicator() => StandInActivityIndicator = true;

		public static void StopActivityIndicator() => StandInActivityIndicator = false;
	}
}
