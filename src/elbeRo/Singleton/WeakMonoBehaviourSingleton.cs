using UnityEngine;

namespace elbeRo.Singleton
{
	#region Class: WeakMonoBehaviourSingleton

	/// <summary>
	/// Scene singleton that may be absent: Instance stays null until such a component has woken up
	/// and is never searched for.
	/// </summary>
	public abstract class WeakMonoBehaviourSingleton<T> : MonoBehaviourSingleton<T> where T : MonoBehaviour
	{
	}

	#endregion
}
