// Stand-in for the Unity engine: navigation (NavMesh, NavMeshHit, NavMeshAgent). There is no
// navigation mesh: every point counts as on it, and an agent keeps what is set on it.
// Serialized data uses Unity's field names (m_Xxx).
namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public float distance { get; set; }
		public bool hit { get; set; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		/// <summary>Answers the given position itself: the whole world is walkable.</summary>
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, distance = 0f, hit = true };
			return true;
		}
	}

	public sealed class NavMeshAgent : Behaviour
	{
		[SerializeField]
		private float m_Speed = 3.5f;

		[SerializeField]
		private int m_AreaMask = NavMesh.AllAreas;

		public float speed { get => m_Speed; set => m_Speed = value; }

		public int areaMask { get => m_AreaMask; set => m_AreaMask = value; }

		public Vector3 destination { get; set; }

		public bool isStopped { get; set; }

		public Vector3 velocity { get; set; }

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		/// <summary>Puts the agent's object at the position.</summary>
		public bool Warp(Vector3 newPosition)
		{
			transform.position = newPosition;
			return true;
		}
	}
}
