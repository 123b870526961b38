/*
 * Obstacle behaviour. A controller matching Who that enters the cell either dies or takes 1
 * damage.
 */
using Explorers.GameLogic.Runner.Agents;
using elbeRo.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    [AddComponentMenu("Blocking")]
    public class BlockingCellBehaviour : AbstractCellBehaviour, IAgentIdentity
    {
        /// <summary>
        /// The default selection is Any, unlike the Player default of the boost and trigger
        /// behaviours.
        /// </summary>
        [SerializeField, EnumFlagMask]
        ControllerSelection who = ControllerSelection.Any;

        [SerializeField, Header("If this is false, it deals 1 damage instead")]
        bool killsInstantly = true;

        public ControllerSelection Who
        {
            get { return who; }
        }

        public bool KillsInstantly
        {
            get { return killsInstantly; }
        }
        
        /// <summary>
        /// The agent dies, or takes 1 damage when kill-instantly is off.
        /// </summary>
        public override void OnCellEnter(AbstractRunnerController controller)
        {
            base.OnCellEnter(controller);

            if (AbstractCellBehaviour.CheckIdentity(controller, this))
            {
                // Death is called with no completion callback, so each controller type's own Death
                // override decides what follows.
                if (killsInstantly)
                {
                    controller.Death();
                }
                else
                {
                    controller.ApplyDamage(1);
                }
            }
        }
    }
}
