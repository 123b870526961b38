// Stand-in for the Unity engine: IBeginDragHandler, receives the start of a drag (the stand-in sends no drags).
namespace UnityEngine.EventSystems
{
	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}
}
