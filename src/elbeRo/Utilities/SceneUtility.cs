using System;
using System.Collections;
using UnityEngine.SceneManagement;

namespace elbeRo.Utilities
{
	#region Class: SceneUtility

	public static class SceneUtility
	{
		/// <summary>
		/// Loads the scene and calls onLoaded with its name in the frame after, once the loaded
		/// scene's objects have woken up.
		/// </summary>
		public static void LoadScene(string sceneName, Action<string> onLoaded)
		{
			General.Coroutine.Create(Load(sceneName, onLoaded));
		}

		private static IEnumerator Load(string sceneName, Action<string> onLoaded)
		{
			SceneManager.LoadScene(sceneName);
			yield return null;
			if (onLoaded != null)
			{
				onLoaded(sceneName);
			}
		}
	}

	#endregion
}
