using System;
using System.Collections.Generic;
using elbeRo.EventSystems.Events;
using elbeRo.Pooling;

namespace elbeRo.EventSystems
{
	#region Class: EventSystem

	/// <summary>
	/// Game event bus. Listeners register per event type; SendEvent takes a pooled event, lets the
	/// caller fill it, hands it to the listeners of exactly that type and returns it to the pool,
	/// so listeners must not keep the event.
	/// </summary>
	public class EventSystem
	{
		private static EventSystem instance = null;

		private readonly Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

		public static EventSystem Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new EventSystem();
				}
				return instance;
			}
		}

		public void AddListener<T>(Action<T> listener) where T : GameEvent
		{
			Delegate current;
			listeners.TryGetValue(typeof(T), out current);
			listeners[typeof(T)] = Delegate.Combine(current, listener);
		}

		public void RemoveListener<T>(Action<T> listener) where T : GameEvent
		{
			Delegate current;
			if (listeners.TryGetValue(typeof(T), out current))
			{
				listeners[typeof(T)] = Delegate.Remove(current, listener);
			}
		}

		public void SendEvent<T>(Action<T> initializer) where T : GameEvent, new()
		{
			T gameEvent = ObjectPoolManager.CreateObject(initializer);

			Delegate current;
			if (listeners.TryGetValue(typeof(T), out current) && current != null)
			{
				((Action<T>)current)(gameEvent);
			}

			ObjectPoolManager.ReturnObject(gameEvent);
		}
	}

	#endregion
}
