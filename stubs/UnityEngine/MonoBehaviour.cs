// Stand-in for the Unity engine: MonoBehaviour, base of scripts. The frame loop finds their
// life-cycle methods (Awake, OnEnable, Start, Update, ...) by reflection and runs their coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		/// <summary>OnEnable has run and OnDisable not since.</summary>
		internal bool enabledState;

		/// <summary>Runs the routine up to its first yield now; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null || gameObject == null || gameObject.isAsset || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine(this, routine);
			FrameLoop.coroutines.Add(coroutine);
			FrameLoop.Step(coroutine);
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
			{
				routine.done = true;
			}
		}
	}
}
