using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Serialization
{
	#region Class: SerializedUnique

	/// <summary>
	/// Base of the save records: each record gets a new GUID when it is created, and keeps the
	/// saved one when it is loaded.
	/// </summary>
	[Serializable]
	[DataContract]
	public class SerializedUnique : ISerializedUnique
	{
		[SerializeField]
		[DataMember]
		private string guid = Guid.NewGuid().ToString();

		[IgnoreDataMember]
		public string GUID
		{
			get { return guid; }
		}

		/// <summary>
		/// True for an existing record, so records can be tested with if (record).
		/// </summary>
		public static implicit operator bool(SerializedUnique record)
		{
			return !ReferenceEquals(record, null);
		}
	}

	#endregion
}
