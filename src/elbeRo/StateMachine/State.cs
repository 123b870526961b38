using System;
using System.Collections.Generic;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// A named state: its actions run while it is current, its transitions lead on.
	/// </summary>
	[Serializable]
	public class State
	{
		public string name;
		public List<SerializedAction> actions = new List<SerializedAction>();
		public List<Transition> transitions = new List<Transition>();
	}
}
