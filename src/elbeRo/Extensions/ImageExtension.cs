using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.Extensions
{
	#region Class: ImageExtension

	public static class ImageExtension
	{
		/// <summary>
		/// Shows the sprite on the image; without a sprite the image is switched off rather than
		/// drawn blank.
		/// </summary>
		public static void ApplySprite(this Image image, Sprite sprite)
		{
			image.sprite = sprite;
			image.enabled = sprite != null;
		}
	}

	#endregion
}
