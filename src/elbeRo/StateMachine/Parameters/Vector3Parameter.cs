using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	/// <summary>
	/// A Vector3 action parameter; converts from Vector3.
	/// </summary>
	[Serializable]
	public class Vector3Parameter : AbstractParameter<Vector3>
	{
		public static implicit operator Vector3Parameter(Vector3 value)
		{
			return new Vector3Parameter { value = value };
		}
	}
}
