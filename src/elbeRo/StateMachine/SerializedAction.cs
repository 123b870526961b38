using UnityEngine;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// An action of a <see cref="State"/>, kept as a sub-asset of its controller. The running
	/// controller calls the hooks while the owning state is current.
	/// </summary>
	public abstract class SerializedAction : ScriptableObject
	{
		/// <summary>
		/// The machine running this action; set when the machine starts.
		/// </summary>
		public StateMachineController Controller { get; internal set; }

		/// <summary>
		/// Called when the owning state is entered.
		/// </summary>
		public virtual void OnStateEnter()
		{
		}

		/// <summary>
		/// Called every frame while the owning state is current.
		/// </summary>
		public virtual void OnStateUpdate()
		{
		}

		/// <summary>
		/// Called when the owning state is left (by a transition or when the machine stops).
		/// </summary>
		public virtual void OnStateExit()
		{
		}
	}
}
