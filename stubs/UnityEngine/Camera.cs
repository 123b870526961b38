// Stand-in for the Unity engine: Camera. Nothing is rendered; it gives the main camera and maps
// between the world and a perspective view of StandInScreenWidth x StandInScreenHeight pixels
// (origin at the bottom left, as in Unity).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		internal const float StandInScreenWidth = 1920f;
		internal const float StandInScreenHeight = 1080f;

		[SerializeField]
		private float m_FieldOfView = 60f;

		/// <summary>The first enabled camera of an active object, or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.activeInHierarchy)
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }

		private float TanHalfFieldOfView => (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);

		/// <summary>The ray from the camera through the screen point (z is ignored).</summary>
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 local = new Vector3(
				(pos.x / StandInScreenWidth * 2f - 1f) * TanHalfFieldOfView * StandInScreenWidth / StandInScreenHeight,
				(pos.y / StandInScreenHeight * 2f - 1f) * TanHalfFieldOfView,
				1f);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>(0, 0) is the bottom left of the view, (1, 1) the top right; z is the distance in front of the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (local.z == 0f)
			{
				return new Vector3(0.5f, 0.5f, 0f);
			}
			return new Vector3(
				local.x / (local.z * TanHalfFieldOfView * StandInScreenWidth / StandInScreenHeight) * 0.5f + 0.5f,
				local.y / (local.z * TanHalfFieldOfView) * 0.5f + 0.5f,
				local.z);
		}
	}
}
