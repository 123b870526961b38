// Stand-in for the Unity engine: SceneManager. A scene is the asset Resources/Scenes/<name>, a
// GameObject whose children are the scene's root objects.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Destroys the scene's objects (not those kept by DontDestroyOnLoad) at once and makes the new
		/// scene's objects: Awake and OnEnable for all of them, Start in the next frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject root in FrameLoop.roots.ToArray())
			{
				if (!root.dontDestroyOnLoad)
				{
					FrameLoop.DestroyNow(root);
				}
			}
			if (!(Resources.Load("Scenes/" + sceneName) is GameObject scene))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: there is no Resources/Scenes/" + sceneName + ".json");
				return;
			}
			var loaded = new List<GameObject>();
			foreach (Transform child in scene.transform.children)
			{
				loaded.Add(Cloner.Clone(child.gameObject, null, true, true));
			}
			loaded.ForEach(go => FrameLoop.Activate(go, true));
		}
	}
}
