// Stand-in for the Unity engine: IDragHandler, receives the moves of a drag (the stand-in sends no drags).
namespace UnityEngine.EventSystems
{
	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
