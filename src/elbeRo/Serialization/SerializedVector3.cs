/*
 * Holds a Unity Vector3's three components in public fields that DataContract serialization saves,
 * and converts to and from Vector3 implicitly.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
	#region Class: SerializedVector3

	/// <summary>
	/// A Vector3 that DataContract serialization can save.
	/// </summary>
	[Serializable]
	[DataContract]
	public class SerializedVector3
	{
		[DataMember] public float x;
		[DataMember] public float y;
		[DataMember] public float z;

		/// <summary>
		/// Each conversion creates a new record object.
		/// </summary>
		public static implicit operator SerializedVector3(Vector3 v)
		{
			return new SerializedVector3 { x = v.x, y = v.y, z = v.z };
		}

		public static implicit operator Vector3(SerializedVector3 v)
		{
			return new Vector3(v.x, v.y, v.z);
		}
	}

	#endregion
}
