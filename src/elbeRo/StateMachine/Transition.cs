using System;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// Leads to the state named <see cref="target"/> when <see cref="trigger"/> is set, or, without
	/// a trigger, once every blocking action of the state has finished. An empty target ends the
	/// machine.
	/// </summary>
	[Serializable]
	public class Transition
	{
		public string trigger;
		public string target;
	}
}
