/*
 * When triggered, creates an enemy at this cell's coordinates. The enemy is given an offset
 * derived from how far the player is into its current cell.
 */
using Explorers.GameLogic.Runner.Agents;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
	[AddComponentMenu("Spawn Enemy")]
	public class SpawnEnemyCellBehaviour : AbstractTriggerCellBehaviour
	{
		[SerializeField] private EnemyVehicleSettings enemy;

		private EnemyController enemyController;

		public override void OnTrigger()
		{
			var playerProgress = RunnerManager.Instance.PlayerController.PlayerAgent.cachedTransform.position.z + GameSettings.Instance.RunnerSpeed;
			var playerCell = RunnerManager.Instance.GetCell(RunnerManager.Instance.PlayerController.PlayerAgent.cachedTransform.position);
			float cellOffset = 0;
			if (playerCell)
			{
				// The offset is the player's z plus one step of RunnerSpeed, minus the z of the
				// player's cell. For example, z 10.4, speed 0.5 and cell z 10 give 0.9. If no cell
				// is found at the player's position, the offset stays 0.
				cellOffset = playerProgress - playerCell.Coordinates.ToVector3().z;
			}
			enemyController = new EnemyController(enemy, Cell.Coordinates, cellOffset);
		}
	}
}
