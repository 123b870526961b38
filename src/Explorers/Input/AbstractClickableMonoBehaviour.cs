using elbeRo.General;
using UnityEngine.EventSystems;

namespace Explorers.Input
{
    /// <summary>
    /// A world object that reacts to taps: the event system's pointer clicks are passed on to
    /// <see cref="HandleClickEvent"/>.
    /// </summary>
    public abstract class AbstractClickableMonoBehaviour : CachedMonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            HandleClickEvent(eventData);
        }

        public abstract void HandleClickEvent(PointerEventData eventData);
    }
}
