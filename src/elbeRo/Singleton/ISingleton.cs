namespace elbeRo.Singleton
{
	#region Interface: ISingleton

	/// <summary>
	/// Marks a type that has a single shared instance.
	/// </summary>
	public interface ISingleton
	{
	}

	#endregion
}
