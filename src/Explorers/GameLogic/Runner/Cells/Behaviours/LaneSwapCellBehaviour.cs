/*
 * Moves a controller one lane in the serialized direction when it enters this cell. The move
 * happens only if CheckIdentity accepts the controller against the who mask, which defaults to the
 * player alone.
 */
using Explorers.GameLogic.Runner.Agents;
using elbeRo.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
	[AddComponentMenu("Lane Swap")]
	public class LaneSwapCellBehaviour : AbstractCellBehaviour, IAgentIdentity
	{
		[SerializeField] private InputDirection direction;
		[SerializeField, EnumFlagMask] private ControllerSelection who = ControllerSelection.Player;

		public ControllerSelection Who
		{
			get { return who; }
		}

		public override void OnCellEnter(AbstractRunnerController controller)
		{
			base.OnCellEnter(controller);

			if (CheckIdentity(controller, this))
			{
				controller.SwapLane(direction, true);
			}
		}
	}
}
