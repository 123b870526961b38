using System;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Singleton;
using UnityEngine;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// A full-screen shutter that hides scene changes: Show fades it in until it covers the
    /// screen, Hide fades it out and deactivates it; both call back when done.
    /// </summary>
    [AddComponentMenu("Explorers/UI/Menus/UI: Shutter Mask")]
    public class ShutterMask : MonoBehaviourSingleton<ShutterMask>
    {
        [SerializeField, VerifyNotNull] private CanvasGroup shutter = null;

        /// <summary>
        /// Seconds each fade takes.
        /// </summary>
        [SerializeField] private float fadeDuration = 0.3f;

        public void Show(Action onComplete)
        {
            shutter.gameObject.SetActive(true);
            Fade(1f, onComplete);
        }

        public void Hide(Action onComplete)
        {
            Fade(0f, () =>
            {
                shutter.gameObject.SetActive(false);
                onComplete?.Invoke();
            });
        }

        /// <summary>
        /// A new fade replaces a running one, whose callback is then never called.
        /// </summary>
        private void Fade(float alpha, Action onComplete)
        {
            Go.killAllTweensWithTarget(shutter);
            Go.to(shutter, fadeDuration, new GoTweenConfig().floatProp("alpha", alpha).onComplete(tween => onComplete?.Invoke()));
        }
    }
}
