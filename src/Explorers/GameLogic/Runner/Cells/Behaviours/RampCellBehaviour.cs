/*
 * Gives a cell a straight ramp path for agents to follow and raises the exit height by one level
 * when the ramp goes up.
 */
using UnityEngine;
using Explorers.GameLogic.Runner.Cells;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
	[AddComponentMenu("Ramp")]
	public class RampCellBehaviour : AbstractCurveCellBehaviour
	{
		[SerializeField] private RampDirection direction = RampDirection.Up;

		public override AnimationCurve GetPath()
		{
			return GetRampPath();
		}

		public override int ExitYOffset
		{
			get
			{
				// Only an upward ramp ends one level higher, and Down or any other direction uses
				// the base offset.
				if (direction == RampDirection.Up)
				{
					return 1;
				}

				return base.ExitYOffset;
			}
		}

		public RampDirection Direction
		{
			get { return direction; }
		}

		private AnimationCurve GetRampPath()
		{
			AnimationCurve path = null;

			// Curves run over cell progress 0 to 1. Up climbs from height 0 to 1, Down falls from
			// 1 to 0, and any other value stays flat at 0.
			switch (Direction)
			{
				case RampDirection.Up:
					path = Cell.CreateCurve(0, 1);
					break;
				case RampDirection.Down:
					path = Cell.CreateCurve(1, 0);
					break;
				default:
					path = Cell.CreateCurve(0, 0);
					break;
			}
			return path;
		}
	}
}
