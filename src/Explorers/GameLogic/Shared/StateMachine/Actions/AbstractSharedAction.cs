namespace Explorers.GameLogic.Shared.StateMachine.Actions
{
    /// <summary>
    /// Shared action abstraction.
    /// </summary>
    public abstract class AbstractSharedAction : AbstractBlockingAction, ISharedAction
    {

    }
}
