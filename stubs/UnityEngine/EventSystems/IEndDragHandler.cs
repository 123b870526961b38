// Stand-in for the Unity engine: IEndDragHandler, receives the end of a drag (StandIn.Drag).
namespace UnityEngine.EventSystems
{
	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
