// Stand-in for the Unity engine: IBeginDragHandler, receives the start of a drag (StandIn.Drag).
namespace UnityEngine.EventSystems
{
	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}
}
