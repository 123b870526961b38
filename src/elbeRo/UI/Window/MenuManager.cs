using elbeRo.UI.Transition;
using System;
using UnityEngine;

namespace elbeRo.UI.Window
{
	/// <summary>
	/// Shows and hides the windows below it in the hierarchy: every child GameObject that has an
	/// <see cref="IWindow"/> component is a window, known by the GameObject's name.
	/// </summary>
	public class MenuManager : MonoBehaviour
	{
		#region Fields

		private int pendingTransitions;

		#endregion

		#region Properties

		public static MenuManager Instance { get; private set; }

		/// <summary>
		/// True while a window's transition in is still playing.
		/// </summary>
		public bool IsPendingTransition
		{
			get { return pendingTransitions > 0; }
		}

		#endregion

		#region MonoBehaviour Methods

		private void Awake()
		{
			Instance = this;
		}

		private void OnDestroy()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Hides the splash screen, activates the named window and plays its transitions in (when it
		/// is an <see cref="ITransitionContainer"/>); onComplete follows once they are done.
		/// </summary>
		public void ActivateMenu(string menuName, Action onComplete = null)
		{
			MonoBehaviour window = FindWindow(menuName);
			if (!window)
			{
				Debug.LogError("MenuManager has no window named '" + menuName + "'.");
				return;
			}

			SplashScreen.HideShown();
			window.gameObject.SetActive(true);

			ITransitionContainer container = window as ITransitionContainer;
			if (container == null)
			{
				if (onComplete != null)
				{
					onComplete();
				}
				return;
			}

			pendingTransitions++;
			container.TweenIn(() =>
			{
				pendingTransitions--;
				if (onComplete != null)
				{
					onComplete();
				}
			});
		}

		/// <summary>
		/// Tells the window's objects (OnParentBeingDeactivated, with the window's GameObject) and
		/// deactivates it at once, without transitions.
		/// </summary>
		public void DeactivateMenuImmediately(IWindow menu)
		{
			MonoBehaviour window = menu as MonoBehaviour;
			if (!window)
			{
				return;
			}

			window.gameObject.BroadcastMessage("OnParentBeingDeactivated", window.gameObject, SendMessageOptions.DontRequireReceiver);
			window.gameObject.SetActive(false);
		}

		#endregion

		#region Private Methods

		private MonoBehaviour FindWindow(string menuName)
		{
			foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (behaviour is IWindow && behaviour.gameObject.name == menuName)
				{
					return behaviour;
				}
			}
			return null;
		}

		#endregion
	}
}
