/*
 * State machine action that reports through IsFinished whether it has finished.
 */
namespace Explorers.GameLogic.Shared.StateMachine.Actions
{
	public interface IBlockingAction
	{
		#region Interface Properties

		bool IsFinished { get; }

		#endregion
	}
}
