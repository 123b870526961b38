using System;
using UnityEngine;

namespace elbeRo.UI.Transition
{
	/// <summary>
	/// A UI element's way in and out (for example a slide). TweenIn and TweenOut take a delay in
	/// seconds; a negative delay uses the configured one.
	/// </summary>
	public abstract class AbstractTransition : MonoBehaviour
	{
		#region Fields

		[SerializeField]
		protected float duration = 0.3f;

		[SerializeField]
		protected float delay;

		#endregion

		#region Public Methods

		/// <summary>
		/// Plays the in-transition, then calls onComplete.
		/// </summary>
		public void TweenIn(float delay = -1, Action onComplete = null)
		{
			Tween(true, delay < 0 ? this.delay : delay, onComplete);
		}

		/// <summary>
		/// Plays the out-transition, then calls onComplete.
		/// </summary>
		public void TweenOut(float delay = -1, Action onComplete = null)
		{
			Tween(false, delay < 0 ? this.delay : delay, onComplete);
		}

		#endregion

		#region Protected Methods

		protected abstract void Tween(bool tweenIn, float delay, Action onComplete);

		#endregion
	}
}
