using elbeRo.General;

namespace elbeRo.UI.Window
{
	/// <summary>
	/// A screen shown while the game starts. It stays until the first window is activated through
	/// <see cref="MenuManager.ActivateMenu"/>, which deactivates it.
	/// </summary>
	public class SplashScreen : CachedMonoBehaviour
	{
		/// <summary>
		/// The enabled splash screen, if any.
		/// </summary>
		private static SplashScreen shown;

		protected override void OnEnable()
		{
			base.OnEnable();
			shown = this;
		}

		protected virtual void OnDisable()
		{
			if (shown == this)
			{
				shown = null;
			}
		}

		/// <summary>
		/// Deactivates the splash screen that is showing.
		/// </summary>
		internal static void HideShown()
		{
			if (shown)
			{
				shown.cachedGameObject.SetActive(false);
			}
		}
	}
}
