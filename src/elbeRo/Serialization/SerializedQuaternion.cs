/*
 * Holds a Unity Quaternion's four components in public fields that DataContract serialization
 * saves, and converts to and from Quaternion implicitly.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
	#region Class: SerializedQuaternion

	/// <summary>
	/// A Quaternion that DataContract serialization can save.
	/// </summary>
	[Serializable]
	[DataContract]
	public class SerializedQuaternion
	{
		[DataMember] public float x;
		[DataMember] public float y;
		[DataMember] public float z;
		[DataMember] public float w;

		public static implicit operator SerializedQuaternion(Quaternion q)
		{
			return new SerializedQuaternion { x = q.x, y = q.y, z = q.z, w = q.w };
		}

		/// <summary>
		/// Rebuilds the Quaternion from the stored components as they are, without normalizing
		/// them.
		/// </summary>
		public static implicit operator Quaternion(SerializedQuaternion q)
		{
			return new Quaternion(q.x, q.y, q.z, q.w);
		}
	}

	#endregion
}
