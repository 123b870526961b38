// Stand-in for the Unity engine: YieldInstruction, base of what coroutines yield to wait.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
