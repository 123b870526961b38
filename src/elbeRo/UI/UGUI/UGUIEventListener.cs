using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI
{
	/// <summary>
	/// Passes the event system's clicks on its GameObject to <see cref="onPointerClick"/> while
	/// <see cref="Interactable"/>. Get it with <see cref="Get"/>.
	/// </summary>
	public class UGUIEventListener : MonoBehaviour, IPointerClickHandler
	{
		public delegate void VoidDelegate(GameObject go);

		/// <summary>
		/// Called with the clicked GameObject.
		/// </summary>
		public VoidDelegate onPointerClick;

		/// <summary>
		/// Whether clicks are passed on.
		/// </summary>
		public bool Interactable { get; set; } = true;

		/// <summary>
		/// The listener of the GameObject, added if it has none.
		/// </summary>
		public static UGUIEventListener Get(GameObject go)
		{
			UGUIEventListener listener = go.GetComponent<UGUIEventListener>();
			return listener ? listener : go.AddComponent<UGUIEventListener>();
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (Interactable && onPointerClick != null)
			{
				onPointerClick(gameObject);
			}
		}
	}
}
