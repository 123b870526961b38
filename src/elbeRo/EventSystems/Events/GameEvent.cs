using elbeRo.Pooling;

namespace elbeRo.EventSystems.Events
{
	#region Class: GameEvent

	/// <summary>
	/// Base of the pooled events sent through <see cref="EventSystem"/>. Subclasses clear their
	/// data in OnReturnedToPool and call the base.
	/// </summary>
	public abstract class GameEvent : IPoolObject
	{
		/// <summary>
		/// The base event holds no data, so there is nothing to clear here.
		/// </summary>
		public virtual void OnReturnedToPool()
		{
		}
	}

	#endregion
}
