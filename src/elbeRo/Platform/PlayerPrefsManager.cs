using UnityEngine;

namespace elbeRo.Platform
{
	#region Class: PlayerPrefsManager

	/// <summary>
	/// Clears the stored player preferences.
	/// </summary>
	public static class PlayerPrefsManager
	{
		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}

		public static void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
		}
	}

	#endregion
}
