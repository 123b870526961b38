namespace elbeRo.Pooling
{
	#region Interface: IPoolObject

	/// <summary>
	/// A plain object kept by the <see cref="ObjectPoolManager"/>.
	/// </summary>
	public interface IPoolObject
	{
		/// <summary>
		/// Resets the object when it is given back to its pool.
		/// </summary>
		void OnReturnedToPool();
	}

	#endregion
}
