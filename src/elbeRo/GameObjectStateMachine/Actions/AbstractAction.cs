using elbeRo.StateMachine;

namespace elbeRo.GameObjectStateMachine.Actions
{
	/// <summary>
	/// A state machine action that works on the GameObject its machine runs on.
	/// </summary>
	public abstract class AbstractAction : SerializedAction
	{
		/// <summary>
		/// The runtime of the running machine, when it runs on a GameObject.
		/// </summary>
		public IGameObjectRuntime Runtime
		{
			get { return Controller.Runtime as IGameObjectRuntime; }
		}
	}
}
