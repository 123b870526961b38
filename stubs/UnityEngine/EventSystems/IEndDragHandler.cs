// Stand-in for the Unity engine: IEndDragHandler, receives the end of a drag (the stand-in sends no drags).
namespace UnityEngine.EventSystems
{
	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
