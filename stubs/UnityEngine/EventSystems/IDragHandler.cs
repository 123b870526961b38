// Stand-in for the Unity engine: IDragHandler, receives the moves of a drag (StandIn.Drag).
namespace UnityEngine.EventSystems
{
	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
