using System;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// Says how an action's parameter field must be set. A required parameter reference left
	/// without a parameter name is reported when the machine starts.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ParameterAttribute : Attribute
	{
		public enum Type
		{
			/// <summary>
			/// The field must name a parameter of the machine.
			/// </summary>
			ParameterReference = 0
		}

		public enum OptionalType
		{
			Required = 0,
			Optional = 1
		}

		public Type AllowedType { get; set; }

		public OptionalType Optional { get; set; }
	}
}
