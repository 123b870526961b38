/*
 * Exposes a settable reference to an object's current MinigameRuntime.
 */
namespace Explorers.GameLogic.Minigames
{
    #region Interface: IMinigameTarget

    public interface IMinigameTarget
    {
        StateMachine.MinigameRuntime CurrentMinigameRuntime { get; set; }
    }

    #endregion
}
