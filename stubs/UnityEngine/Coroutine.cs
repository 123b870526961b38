// Stand-in for the Unity engine: Coroutine, a running coroutine (what StartCoroutine returns);
// the frame loop steps it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		/// <summary>What the coroutine last yielded (null: the next frame).</summary>
		internal object waitingFor;
		internal float resumeTime;
		internal int yieldFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}
}
