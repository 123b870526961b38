/*
 * Plays every transition of a container in or out together, each with its own configured delay,
 * and calls onComplete after the last one reports done.
 */
using System;

namespace elbeRo.UI.Transition
{
	/// <summary>
	/// Plays all transitions of a container and calls back once every one has finished.
	/// </summary>
	public static class TransitionContainerExtension
	{
		public static void TweenIn(this ITransitionContainer container, Action onComplete = null)
		{
			Play(container, true, onComplete);
		}

		public static void TweenOut(this ITransitionContainer container, Action onComplete = null)
		{
			Play(container, false, onComplete);
		}

		private static void Play(ITransitionContainer container, bool tweenIn, Action onComplete)
		{
			AbstractTransition[] transitions = container.Transitions;
			// With no transitions the countdown would never reach zero, so onComplete runs at
			// once.
			if (transitions.Length == 0)
			{
				if (onComplete != null)
				{
					onComplete();
				}
				return;
			}

			// Shared countdown: with three transitions, the third done call takes it from 1 to 0
			// and fires onComplete.
			int remaining = transitions.Length;
			Action done = () =>
			{
				remaining--;
				if (remaining == 0 && onComplete != null)
				{
					onComplete();
				}
			};

			foreach (AbstractTransition transition in transitions)
			{
				if (tweenIn)
				{
					transition.TweenIn(-1, done);
				}
				else
				{
					transition.TweenOut(-1, done);
				}
			}
		}
	}
}
