/*
 * On entry, picks random points around the agent and snaps them to the NavMesh within the agent's
 * area mask. It retries up to maxIterations times and writes the last sampled position to result.
 */
using elbeRo.GameObjectStateMachine.Actions;
using elbeRo.StateMachine.Parameters;

using UnityEngine;
using UnityEngine.AI;

namespace Explorers.GameLogic.Dinosaurs.StateMachine.Actions
{
	[AddComponentMenu("Explorers/Dinosaurs/Dinosaurs: Get Random Position")]
	public class GetRandomPosition : AbstractDinosaurAction
	{
		[SerializeField]
		private FloatParameter maxDistance = 20.0f;

		[SerializeField]
		private IntParameter maxIterations = 20;

		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Required)]
		private Vector3Parameter result = Vector3.zero;

		/// <summary>
		/// Called when the owning <see cref="StateMachine"/> executes this <see cref="AbstractState"/>.
		/// </summary>
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			Transform agentTransform = Agent.cachedTransform;
			Vector3 currentPosition = agentTransform.position;

			int iterations = 0;
			NavMeshHit hit;
			do
			{
				// With maxDistance 20 the offset is up to 20 units in any direction, vertical
				// included.
				Vector3 randomPosition = currentPosition + Random.insideUnitSphere * maxDistance;
				// The NavMesh search radius is also maxDistance, and the agent's area mask limits
				// the search to areas it can walk on.
				NavMesh.SamplePosition(randomPosition, out hit, maxDistance, NavMeshAgent.areaMask);
				// The loop runs at least once and stops at the first hit or after maxIterations
				// attempts, e.g. 20.
				iterations++;
			}
			while (!hit.hit && iterations < maxIterations);

			result.Value = hit.position;
		}
	}
}
