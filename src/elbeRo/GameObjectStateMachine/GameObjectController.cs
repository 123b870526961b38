using elbeRo.StateMachine;

namespace elbeRo.GameObjectStateMachine
{
	/// <summary>
	/// A state machine asset meant to run on a GameObject through a <see cref="GameObjectRuntime"/>;
	/// its actions reach that GameObject through <see cref="Actions.AbstractAction.Runtime"/>.
	/// </summary>
	public class GameObjectController : StateMachineController
	{
	}
}
