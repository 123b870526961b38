/*
 * Adds the serialized deltaSpeed to the player's speed through RunnerManager each time the trigger
 * fires.
 */
using UnityEngine;
using elbeRo.Singleton;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
	[AddComponentMenu("Speed Modifier")]
	public class SpeedModifierCellBehaviour : AbstractTriggerCellBehaviour
	{
		[SerializeField] private float deltaSpeed;

		public override void OnTrigger()
		{
			RunnerManager.Instance.IncreasePlayerSpeed(deltaSpeed);
		}
	}
}
