/*
 * Exposes which ControllerSelection (Player, Enemy or both) an agent has.
 */
namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    #region Interface: IAgentIdentity

    public interface IAgentIdentity
    {
        ControllerSelection Who { get; }
    }

    #endregion
}
