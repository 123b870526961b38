namespace Explorers.GameLogic.Shared.StateMachine.Actions
{
	#region Interface: ISharedAction

	/// <summary>
	/// Marks actions that any state machine of the game can use, not only one kind of object's.
	/// </summary>
	public interface ISharedAction
	{
	}

	#endregion
}
