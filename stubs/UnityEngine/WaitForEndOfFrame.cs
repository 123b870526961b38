// Stand-in for the Unity engine: WaitForEndOfFrame, resumes a coroutine after the frame's OnGUI pass.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
