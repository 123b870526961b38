using System;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// A float action parameter; converts from and to float.
	/// </summary>
	[Serializable]
	public class FloatParameter : AbstractParameter<float>
	{
		public static implicit operator FloatParameter(float value)
		{
			return new FloatParameter { value = value };
		}

		public static implicit operator float(FloatParameter parameter)
		{
			return parameter.Value;
		}
	}
}
