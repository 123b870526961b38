/*
 * Spawns the serialized effect object at the cell's world position whenever the base FX behaviour
 * raises its event.
 */
using Explorers.GameLogic.Runner.Agents;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Singleton;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
	[AddComponentMenu("Visual FX")]
	public sealed class VFXCellBehaviour : AbstractFXCellBehaviour
	{
		[SerializeField, VerifyNotNull]
		GameObject effect;

		protected override void HandleEvent(AbstractRunnerController controller = null)
		{
			// If the cell has a model, the effect is parented to it so that it moves with the
			// model. Otherwise it goes under the level container.
			if (Cell.Model)
			{
				Instantiate(effect, Cell.Coordinates.ToVector3(), Quaternion.identity, Cell.Model.transform);
			}
			else
			{
				Instantiate(effect, Cell.Coordinates.ToVector3(), Quaternion.identity, MonoBehaviourSingleton<RunnerLevelContainer>.Instance.transform);
			}
		}
	}
}
