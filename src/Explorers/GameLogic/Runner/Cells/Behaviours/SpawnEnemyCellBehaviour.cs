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
			// Player position one RunnerSpeed step ahead, so the enemy starts level with where the
			// player will be.
			var playerProgress = RunnerManager.Instance.PlayerController.PlayerAgent.cachedTransform.position.z + GameSettings.Instance.RunnerSpeed;
			var playerCell = RunnerManager.Instance.GetCell(RunnerManager.Instance.PlayerController.PlayerAgent.cachedTransform.position);
			float cellOffset = 0;
			if (playerCell)
			{
				// Offset of that projected position from the centre of the player's cell; stays 0
				// when no cell is found.
				cellOffset = playerProgress - playerCell.Coordinates.ToVector3().z;
			}
			enemyController = new EnemyController(enemy, Cell.Coordinates, cellOffset);
		}

		/// <summary>
		/// The spawned enemy is outside the cell's own coordinates, so it must be shifted by the
		/// same offset when the grid recenters.
		/// </summary>
		public override void OnCellSnapBack(Coordinates gridOffset)
		{
			base.OnCellSnapBack(gridOffset);

			if (enemyController != null && enemyController.EnemyAgent != null)
			{
				enemyController.EnemyAgent.transform.position += gridOffset.ToVector3();
			}
		}
	}
}
