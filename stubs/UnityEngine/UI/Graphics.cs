// Stand-in for the Unity engine: the UI components Graphic, Image, Text and the layout groups.
// Nothing is drawn; they keep what was set. Serialized data uses Unity's field names (m_Xxx).
namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		[SerializeField]
		private Color m_Color = Color.white;

		[SerializeField]
		private bool m_RaycastTarget = true;

		public virtual Color color { get => m_Color; set => m_Color = value; }

		/// <summary>Whether it receives taps.</summary>
		public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }

		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Image : Graphic
	{
		[SerializeField]
		private Sprite m_Sprite;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
	}

	public class Text : Graphic
	{
		[SerializeField]
		private string m_Text = string.Empty;

		public virtual string text { get => m_Text; set => m_Text = value; }
	}

	/// <summary>Places its children; here they keep the positions they are given.</summary>
	public abstract class LayoutGroup : Behaviour { }

	public class VerticalLayoutGroup : LayoutGroup { }
}
