using System;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// An action parameter of type T: a value of its own, or, when <see cref="AbstractParameter.parameterName"/>
	/// is set, the machine's parameter of that name.
	/// </summary>
	[Serializable]
	public abstract class AbstractParameter<T> : AbstractParameter
	{
		public T value;

		/// <summary>
		/// Reads or writes the named machine parameter when bound to a running machine, otherwise
		/// the own value.
		/// </summary>
		public T Value
		{
			get { return IsBound ? controller.GetParameter<T>(parameterName) : value; }
			set
			{
				if (IsBound)
				{
					controller.SetParameter(parameterName, value);
				}
				else
				{
					this.value = value;
				}
			}
		}
	}
}
