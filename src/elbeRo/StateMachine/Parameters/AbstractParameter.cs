using System;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// The untyped part of every action parameter: the name of the machine parameter it stands for
	/// and the machine it is bound to while running. See <see cref="AbstractParameter{T}"/>.
	/// </summary>
	[Serializable]
	public abstract class AbstractParameter
	{
		/// <summary>
		/// Name of a parameter of the running machine; empty to use the parameter's own value.
		/// </summary>
		public string parameterName;

		[NonSerialized]
		internal StateMachineController controller;

		protected bool IsBound
		{
			get { return controller != null && !string.IsNullOrEmpty(parameterName); }
		}
	}
}
