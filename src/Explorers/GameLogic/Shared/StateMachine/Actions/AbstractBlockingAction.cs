using elbeRo.StateMachine;

namespace Explorers.GameLogic.Shared.StateMachine.Actions
{
    /// <summary>
    /// Base for SM-action which determines if the state should proceed or wait.
    /// </summary>
    public abstract class AbstractBlockingAction : SerializedAction, IBlockingAction
    {
        /// <summary>
        /// Starts as true, so an action that never sets it does not block its state.
        /// </summary>
        private bool isFinished = true;

        public virtual bool IsFinished
        {
            get { return isFinished; }

            set { isFinished = value; }
        }
    }
}
