using System;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// An int action parameter; converts from and to int.
	/// </summary>
	[Serializable]
	public class IntParameter : AbstractParameter<int>
	{
		public static implicit operator IntParameter(int value)
		{
			return new IntParameter { value = value };
		}

		public static implicit operator int(IntParameter parameter)
		{
			return parameter.Value;
		}
	}
}
