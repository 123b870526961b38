using elbeRo.General;
using UnityEngine;

namespace elbeRo.Singleton
{
	#region Class: MonoBehaviourSingleton

	/// <summary>
	/// Scene component reachable as T.Instance. It registers itself in Awake and unregisters in
	/// OnDestroy; the latest awakened component wins. Read before its Awake ran, Instance looks
	/// the component up among the active scene objects, unless T is a
	/// <see cref="WeakMonoBehaviourSingleton{T}"/>, which is only known once awake.
	/// </summary>
	public abstract class MonoBehaviourSingleton<T> : CachedMonoBehaviour, ISingleton where T : MonoBehaviour
	{
		private static readonly bool isWeak = typeof(T).IsSubclassOf(typeof(WeakMonoBehaviourSingleton<T>));

		private static T instance = null;

		/// <summary>
		/// Null when no such component exists.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (!instance && !isWeak)
				{
					T[] found = FindObjectsOfType<T>();
					instance = found.Length > 0 ? found[0] : null;
				}
				return instance;
			}
		}

		#region Unity Messages

		protected override void Awake()
		{
			base.Awake();
			instance = this as T;
			OnAwake();
		}

		protected virtual void Start()
		{
			OnStart();
		}

		protected virtual void OnDestroy()
		{
			if (ReferenceEquals(instance, this))
			{
				instance = null;
			}
		}

		#endregion

		#region Hooks

		/// <summary>
		/// Called from Awake once Instance is set.
		/// </summary>
		protected virtual void OnAwake()
		{
		}

		/// <summary>
		/// Called from Start.
		/// </summary>
		protected virtual void OnStart()
		{
		}

		#endregion
	}

	#endregion
}
