/*
 * Boost pad. A controller matching Who gets Boost() when it enters the cell, and Who defaults to
 * the player alone.
 */
using Explorers.GameLogic.Runner.Agents;
using elbeRo.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    [AddComponentMenu("Boost")]
    public class BoostCellBehaviour : AbstractCellBehaviour, IAgentIdentity
    {
        [SerializeField, EnumFlagMask]
        ControllerSelection who = ControllerSelection.Player;
        
        public ControllerSelection Who
        {
            get { return who; }
        }

        public override void OnCellEnter(AbstractRunnerController controller)
        {
            base.OnCellEnter(controller);
            
            // Enemies are boosted only if Who includes Enemy.
            if (AbstractCellBehaviour.CheckIdentity(controller, this))
            {
                controller.Boost();
            }
        }
    }
}
