/*
 * Spawns a pooled pickup near this cell when triggered and keeps track of it. The pickup goes back
 * to the pool either when it signals that it is ready or when the cell is cleaned up. While the
 * cell lives, a snap-back moves the pickup by the same grid offset, so it stays aligned with the
 * shifted cell.
 */
using Explorers.GameLogic.Runner.Pickups;
using elbeRo.Pooling;
using elbeRo.Singleton;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
	[AddComponentMenu("Spawn Pickup")]
	public class SpawnPickupCellBehaviour : AbstractTriggerCellBehaviour
	{
		[SerializeField] private GameObject pickupObject;
		[SerializeField] private Vector3 spawnOffset;

		private Pickup spawnedObject;

		public override void OnTrigger()
		{
			// The pickup is parented under the level container and placed at the cell's world
			// position plus spawnOffset.
			var pickup = GameObjectPool.Instantiate(pickupObject, MonoBehaviourSingleton<RunnerLevelContainer>.Instance.transform, Cell.Coordinates.ToVector3() + spawnOffset);
			spawnedObject = pickup.GetComponent<Pickup>();
			// The subscription lets the pickup hand itself back through ReturnToPool. ReturnToPool
			// removes the subscription again before pooling.
			spawnedObject.OnPickupReadyForPooling += ReturnToPool;
		}

		public override void OnCellSnapBack(Coordinates gridOffset)
		{
			base.OnCellSnapBack(gridOffset);
			if (spawnedObject)
			{
				spawnedObject.transform.position += gridOffset.ToVector3();
			}
		}

		public override void OnCellCleanup()
		{
			base.OnCellCleanup();
			// Cleanup returns any live pickup. If the pickup already returned itself,
			// spawnedObject is null and nothing is pooled twice.
			ReturnToPool();
		}

		private void ReturnToPool()
		{
			if (spawnedObject != null)
			{
				spawnedObject.OnPickupReadyForPooling -= ReturnToPool;
				GameObjectPool.ReturnToPool(spawnedObject.cachedGameObject);
			}
			// Clearing the reference makes repeated calls harmless and stops later snap-backs from
			// moving a pooled object.
			spawnedObject = null;
		}
	}
}
