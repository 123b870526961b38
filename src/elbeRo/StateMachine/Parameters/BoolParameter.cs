using System;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// A bool action parameter.
	/// </summary>
	[Serializable]
	public class BoolParameter : AbstractParameter<bool>
	{
	}
}
