namespace elbeRo.StateMachine
{
	/// <summary>
	/// Marker for whatever runs a <see cref="StateMachineController"/> (a GameObject runtime, a
	/// minigame). Actions reach it through <see cref="StateMachineController.Runtime"/>.
	/// </summary>
	public interface IStateMachineRuntime
	{
	}
}
