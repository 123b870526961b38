using System;
using UnityEngine;

namespace elbeRo.UI.Transition
{
	/// <summary>
	/// Slides the element between its shown position (where it is placed) and a hidden position
	/// hiddenOffset away from it. It starts hidden. It moves a UI element by its anchoredPosition.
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
			get { return ((RectTransform)transform).anchoredPosition; }
			set { ((RectTransform)transform).anchoredPosition = value; }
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

			config.anchoredPosition(target, false);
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
