using System;
using UnityEngine;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// A named parameter of a <see cref="StateMachineController"/>. It has a slot per supported
	/// type; the type asked for picks the slot.
	/// </summary>
	[Serializable]
	public class ParameterValue
	{
		public string name;
		public float floatValue;
		public int intValue;
		public bool boolValue;
		public Vector3 vector3Value;
		public GameObject gameObjectValue;

		internal object Get(Type type)
		{
			if (type == typeof(float)) return floatValue;
			if (type == typeof(int)) return intValue;
			if (type == typeof(bool)) return boolValue;
			if (type == typeof(Vector3)) return vector3Value;
			return gameObjectValue;
		}

		internal void Set(object value)
		{
			switch (value)
			{
				case float f: floatValue = f; break;
				case int i: intValue = i; break;
				case bool b: boolValue = b; break;
				case Vector3 v: vector3Value = v; break;
				default: gameObjectValue = value as GameObject; break;
			}
		}
	}
}
