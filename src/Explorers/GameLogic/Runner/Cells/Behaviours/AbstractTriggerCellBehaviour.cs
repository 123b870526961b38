/*
 * Base for behaviours that fire OnTrigger either as soon as the cell spawns or when a matching
 * controller enters a target cell found by triggerOffset. In the second case OnCellSpawned
 * subscribes to the target cells' OnCellEnter, and OnDestroy removes those subscriptions.
 */
using System.Collections.Generic;
using Explorers.GameLogic.Runner.Agents;
using elbeRo.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    public abstract class AbstractTriggerCellBehaviour : AbstractCellBehaviour, IAgentIdentity
    {
        [SerializeField, EnumFlagMask]
        private ControllerSelection who = ControllerSelection.Player;

        public ControllerSelection Who
        {
            get { return this.who; }
        }

        [SerializeField]
        private bool triggerOnCellSpawned = true;

        [SerializeField]
        private Coordinates triggerOffset;

        /// <summary>
        /// When set, every level cell whose Z equals this cell's Z plus triggerOffset.Z becomes a
        /// target, whatever its X and Y. Otherwise the single cell at Coordinates + triggerOffset
        /// is the target.
        /// </summary>
        [SerializeField]
        private bool checkOnlyZCoordinate;

        List<Cell> triggerCells = new List<Cell>();

        bool alreadyTriggered = false;

        public abstract void OnTrigger();

        public override void OnCellSpawned()
        {
            base.OnCellSpawned();

            if (triggerOnCellSpawned)
            {
                OnTrigger();
            }
            else
            {
                if (checkOnlyZCoordinate)
                {
                    // For example, a cell at Z = 10 with triggerOffset.Z = 3 listens to every cell
                    // at Z = 13.
                    RunnerManager.Instance.Level.GetAllCells(kvp => kvp.Key.Z == this.Cell.Coordinates.Z + triggerOffset.Z
                        , delegate (KeyValuePair<Coordinates, Cell> kvp)
                        {
                            triggerCells.Add(kvp.Value);
                        });
                }
                else
                {
                    triggerCells.Add(RunnerManager.Instance.GetCell(this.Cell.Coordinates + triggerOffset));
                }

                if (triggerCells != null)
                {
                    for (int i = 0; i < triggerCells.Count; i++)
                    {
                        triggerCells[i].OnCellEnter += HandleOnCellEnter;
                    }
                }
            }
        }
        /// <summary>
        /// Calls the OnTrigger()
        /// </summary>
        private void HandleOnCellEnter(AbstractRunnerController controller)
        {
            // Fires once per behaviour instance, however many target cells there are. A controller
            // that fails the identity check, such as an enemy when Who is Player, does not use up
            // that one trigger.
            if (AbstractCellBehaviour.CheckIdentity(controller, this) && alreadyTriggered == false)
            {
                OnTrigger();
                alreadyTriggered = true;
            }
        }

        /// <summary>
        /// Remove from events
        /// </summary>
        private void OnDestroy()
        {
            // Removes the handler from every target cell, so cells don't keep calling into a
            // destroyed behaviour.
            if (triggerCells != null)
            {
                for (int i = 0; i < triggerCells.Count; i++)
                {
                    triggerCells[i].OnCellEnter -= HandleOnCellEnter;
                }
            }
        }
    }
}
