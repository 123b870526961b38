using Explorers.GameLogic.Runner.Agents;
using elbeRo.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    /// <summary>
    /// The base class for behaviours added to <see cref="Cell"/>s
    /// </summary>
    /// <remarks>Inherit from this and override HandleEvent for custom behaviour</remarks>
    [elbeRo.Attributes.DisallowMultipleComponent(typeof(AbstractCellBehaviour))]
    public abstract class AbstractCellBehaviour : ScriptableObject
    {
        /// <summary>The <see cref="Cell"/> that this behaviour is attached to.</summary>
        [SerializeField, HideInInspector]
        private Cell cell;

        /// <summary>
        /// Get parent <see cref="Cell"/> that this behaviour is attached to
        /// </summary>
        public Cell Cell
        {
            get { return cell; }
        }

        public bool Enabled
        {
            // Always true; behaviours cannot be disabled individually.
            get { return true; }
        }

        protected virtual void OnEnable()
        {
            // Hidden from the hierarchy so that behaviour sub-assets do not clutter the project
            // view.
            hideFlags = HideFlags.HideInHierarchy;
        }

        /// <summary>
        /// Called when a <see cref="AbstractRunnerController"/> enters the parent <see cref="Cell"/>.
        /// </summary>
        public virtual void OnCellEnter(AbstractRunnerController controller)
        {
        }

        public virtual void OnCellExit(AbstractRunnerController controller)
        {
        }

        public virtual void OnCellStay(AbstractRunnerController controller)
        {
        }

        public virtual void OnCellSpawned()
        {
        }

        public virtual void OnCellCleanup()
        {
        }

        public virtual void OnCellSnapBack(Coordinates gridOffset)
        {
        }

        /// <summary>
        /// InstantiateBehaviour should be used to create a new behaviour object when it's added to a <see cref="Cell"/>.
        /// </summary>
        public AbstractCellBehaviour InstantiateBehaviour(Cell parentCell)
        {
            // Each cell gets its own copy of the behaviour, so per-cell state such as trigger
            // flags is not shared. The copy is not saved and not editable.
            AbstractCellBehaviour behaviour = Object.Instantiate(this);
            behaviour.hideFlags = HideFlags.NotEditable |
                                  HideFlags.HideAndDontSave |
                                  HideFlags.HideInHierarchy;

            behaviour.cell = parentCell;
            return behaviour;
        }

        #region Internal
        /// <summary>
        /// Determines if the specified controller matches the
        /// target selection.
        /// </summary>
        /// <param name="controller">
        /// <see cref="AbstractRunnerController"/> to check against.
        /// </param>
        /// <param name="identity">
        /// Descriptor for targetted selection of controller instances.
        /// </param>
        /// <returns>Whether the target selection applies.</returns>
        public static bool CheckIdentity(AbstractRunnerController controller, IAgentIdentity identity)
        {
            // Selection is a flag mask, so Player and Enemy can both be set. Controllers of any
            // other type never match.
            if ((identity.Who & ControllerSelection.Player) != 0 && controller is PlayerController)
                return true;
            else if ((identity.Who & ControllerSelection.Enemy) != 0 && controller is EnemyController)
                return true;
            
            return false;
        }
        #endregion
    }
}
