// Stand-in for the Unity engine: PointerEventData, the pointer's screen position and its move
// since the last event.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}
}
