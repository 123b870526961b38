using UnityEngine;

using elbeRo.Extensions;

namespace Explorers.GameLogic
{
    public static class GameObjectExtension
    {
        /// <summary>
        /// The world point inside the given UI rectangle where the object appears on screen, as
        /// seen by the main camera; popups start there.
        /// </summary>
        public static Vector3 WorldToPointOnRectTransform(this GameObject gameObject, RectTransform rectTransform)
        {
            Vector3 viewportPoint = UnityEngine.Camera.main.WorldToViewportPoint(gameObject.transform.position);
            return rectTransform.ViewportPointToWorldPoint(viewportPoint);
        }
    }
}
