// Stand-in for the Unity engine: PointerEventData, the pointer's screen position (a tap from
// StandIn.Tap has none: it is (0, 0)).
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position { get; }
	}
}
