/*
 * Sets an animator trigger on the cell's model when the selected cell events occur. The trigger
 * name is hashed when the behaviour is enabled.
 */
using Explorers.GameLogic.Runner.Agents;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    [AddComponentMenu("Animation")]
    public sealed class AnimationCellBehaviour : AbstractFXCellBehaviour
    {
        [SerializeField]
        private string animationTrigger;

        int? animationHash;

        Animator cellAnimator;

        protected override void OnEnable()
        {
            base.OnEnable();
            animationHash = Animator.StringToHash(animationTrigger);
        }

        protected override void HandleEvent(AbstractRunnerController controller = null)
        {
            // Does nothing if the cell has no model. The Animator is looked up on the model at the
            // first event and cached after that.
            if (this.Cell.Model)
            {
                if (!cellAnimator)
                {
                    cellAnimator = this.Cell.Model.GetComponent<Animator>();
                }
                if (!animationHash.HasValue)
                {
                    animationHash = Animator.StringToHash(animationTrigger);
                }
                cellAnimator.SetTrigger(animationHash.Value);
            }
        }
    }
}
