namespace elbeRo.Serialization
{
	#region Interface: ISerializedUnique

	/// <summary>
	/// A saved object identified by a GUID string.
	/// </summary>
	public interface ISerializedUnique
	{
		string GUID { get; }
	}

	#endregion
}
