// Stand-in for the Unity engine: navigation (NavMesh, NavMeshHit, NavMeshAgent). There is no
// navigation mesh: every point counts as on it, and an agent keeps what is set on it.
// Serialized data uses Unity's field names (m_Xxx).
namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public bool hit { get; set; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		/// <summary>Answers the given position itself: the whole world is walkable.</summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, hit = true };
			return true;
		}
	}

	public sealed class NavMeshAgent : Behaviour
	{
		[SerializeField]
		private int m_AreaMask = NavMesh.AllAreas;

		public int areaMask => m_AreaMask;

		public Vector3 velocity { get; set; }
	}
}
