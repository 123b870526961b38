/*
 * Checks a controller entering the cell against one required vehicle status. A mismatch either
 * kills the controller or deals 1 damage, depending on killsInstantly. A match fires a Break
 * trigger on the Animator of the cell's model. Cleanup fires Reset on the same Animator, so the
 * model's animation goes back to its start when the cell is torn down.
 */
using Explorers.GameLogic.Runner.Agents;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
	[AddComponentMenu("Requires Action")]
	public class RequiresActionCellBehaviour : AbstractCellBehaviour
	{
		[SerializeField] private VehicleStatus requiredAction;
		[SerializeField, Header("If this is false, it deals 1 damage instead")]
		private bool killsInstantly = true;

		public override void OnCellEnter(AbstractRunnerController controller)
		{
			base.OnCellEnter(controller);

			// This is exact equality, so any status other than requiredAction counts as a failure.
			if (controller.VehicleStatus != requiredAction)
			{
				Debug.Log("Required Action was " + requiredAction);
				if (killsInstantly)
				{
					controller.Death(null);
				}
				else
				{
					controller.ApplyDamage(1);
				}
			}
			else
			{
				// The model and its Animator are optional: without them the Break trigger is skipped.
				Animator animator = Cell.Model ? Cell.Model.GetComponent<Animator>() : null;
				if (animator)
				{
					animator.SetTrigger("Break");
				}
			}
		}

		public override void OnCellCleanup()
		{
			base.OnCellCleanup();

			// This uses the same optional lookup as on enter, so cells without a model or Animator
			// skip the Reset.
			Animator animator = Cell.Model ? Cell.Model.GetComponent<Animator>() : null;
			if(animator)
			{
				animator.SetTrigger("Reset");
			}
		}
	}
}
