namespace elbeRo.Singleton
{
	#region Class: AbstractSingleton

	/// <summary>
	/// Plain C# singleton. The instance is created on the first read of Instance.
	/// </summary>
	public abstract class AbstractSingleton<T> : ISingleton where T : AbstractSingleton<T>, new()
	{
		private static T instance = null;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new T();
				}
				return instance;
			}
		}
	}

	#endregion
}
