using System;
using UnityEngine;

namespace elbeRo.UI.Transition
{
	/// <summary>
	/// Slides the element between its shown position (where it is placed) and a hidden position
	/// hiddenOffset away from it. It starts hidden. UI elements move by anchoredPosition, others
	/// by localPosition.
	/// </summary>
	public class PositionTransition : AbstractTransition
	{
		#region Fields

		[SerializeField]
		private Vector3 hiddenOffset = new Vector3(0f, -200f, 0f);

		private bool initialized;
		private Vector3 shownPosition;

		#endregion

		#region Properties

		private Vector3 Position
		{
			get
			{
				RectTransform rectTransform = transform as RectTransform;
				return rectTransform ? (Vector3)rectTransform.anchoredPosition : transform.localPosition;
			}
			set
			{
				RectTransform rectTransform = transform as RectTransform;
				if (rectTransform)
				{
					rectTransform.anchoredPosition = value;
				}
				else
				{
					transform.localPosition = value;
				}
			}
		}

		#endregion

		#region MonoBehaviour Methods

		private void Awake()
		{
			Initialize();
		}

		#endregion

		#region Protected Methods

		protected override void Tween(bool tweenIn, float delay, Action onComplete)
		{
			Initialize();
			Go.killAllTweensWithTarget(transform);

			Vector3 target = tweenIn ? shownPosition : shownPosition + hiddenOffset;
			GoTweenConfig config = new GoTweenConfig().setDelay(delay).setEaseType(GoEaseType.QuadIn).onComplete(t =>
			{
				if (onComplete != null)
				{
					onComplete();
				}
			});

			if (transform is RectTransform)
			{
				config.anchoredPosition(target, false);
			}
			else
			{
				config.localPosition(target, false);
			}

			Go.to(transform, duration, config);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Takes the placed position as the shown one and moves the element out of sight; runs once,
		/// on Awake or on the first tween if that comes earlier.
		/// </summary>
		private void Initialize()
		{
			if (!initialized)
			{
				initialized = true;
				shownPosition = Position;
				Position = shownPosition + hiddenOffset;
			}
		}

		#endregion
	}
}
