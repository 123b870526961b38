namespace Explorers.GameLogic.Shared.StateMachine.Actions.Camera
{
    /// <summary>
    /// A base class for camera actions.
    /// </summary>
    public abstract class AbstractCameraAction : AbstractSharedAction
    {
    }
}
