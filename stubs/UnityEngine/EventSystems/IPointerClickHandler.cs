// Stand-in for the Unity engine: IPointerClickHandler, receives taps (StandIn.Tap).
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
