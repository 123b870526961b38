/*
 * Base for effect behaviours that run HandleEvent on the cell events selected in the events flag
 * mask. Each hook calls the base hook first, then checks its own flag.
 */
using Explorers.GameLogic.Runner.Agents;
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;
using elbeRo.Attributes;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    public abstract class AbstractFXCellBehaviour : AbstractCellBehaviour
    {
        [SerializeField, EnumFlagMask]
        private CellEvent events;

        public override void OnCellSpawned()
        {
            base.OnCellSpawned();
            if (CheckCellEventType(CellEvent.OnCellSpawned))
            {
                HandleEvent();
            }
        }
        public override void OnCellEnter(AbstractRunnerController controller)
        {
            base.OnCellEnter(controller);
            if (CheckCellEventType(CellEvent.OnCellEnter))
            {
                // Only OnCellEnter passes the controller. Every other event calls HandleEvent with
                // null, so implementations must accept a null controller.
                HandleEvent(controller);
            }
        }
        public override void OnCellStay(AbstractRunnerController controller)
        {
            base.OnCellStay(controller);
            if (CheckCellEventType(CellEvent.OnCellStay))
            {
                HandleEvent();
            }
        }
        public override void OnCellExit(AbstractRunnerController controller)
        {
            base.OnCellExit(controller);
            if (CheckCellEventType(CellEvent.OnCellExit))
            {
                HandleEvent();
            }
        }
        public override void OnCellCleanup()
        {
            base.OnCellCleanup();
            if (CheckCellEventType(CellEvent.OnCellCleanup))
            {
                HandleEvent();
            }
        }

        protected abstract void HandleEvent(
            AbstractRunnerController controller = null);

        private bool CheckCellEventType(CellEvent cellEvent)
        {
            // A cell event runs only if its bit is set in the mask. If the mask holds only
            // OnCellEnter and OnCellExit, then OnCellStay and OnCellSpawned do nothing.
            return (events & cellEvent) != 0;
        }
    }
}
