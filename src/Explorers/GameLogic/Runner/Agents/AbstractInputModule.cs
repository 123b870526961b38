using System;

namespace Explorers.GameLogic.Runner.Agents
{
	/// <summary>
	/// Defines a class through which player input is detected.
	/// </summary>
	public abstract class AbstractInputModule
	{
		public event Action<InputDirection> OnInputDetected;

		/// <summary>
		/// Invoking with no subscribers throws, so at least one listener must be attached first.
		/// </summary>
		protected void DetectInput(InputDirection direction)
		{
			OnInputDetected(direction);
		}
		
		public virtual void Tick() { }
		public virtual void ShutDown() { }
	}
}
