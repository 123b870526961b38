/*
 * Plays the serialized audio object through AudioManager each time the base FX behaviour raises
 * its event, whichever controller, if any, caused it.
 */
using Explorers.GameLogic.Runner.Agents;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
	[AddComponentMenu("Sound FX")]
	public sealed class SFXCellBehaviour : AbstractFXCellBehaviour
	{
		[SerializeField, VerifyNotNull]
		AudioObject effect;

		protected override void HandleEvent(AbstractRunnerController controller = null)
		{
			AudioManager.Play(effect, null);
		}
	}
}
