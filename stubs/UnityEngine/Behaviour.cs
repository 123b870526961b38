// Stand-in for the Unity engine: Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		/// <summary>Changing it on an active scene object runs OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled != value)
				{
					isEnabled = value;
					if (this is MonoBehaviour behaviour)
					{
						FrameLoop.Refresh(behaviour);
					}
				}
			}
		}
	}
}
