/*
 * Pooled UI popup that flies an item image along a randomly bent spline, lifts its label, fades
 * both out and returns itself to the pool. ScreenPopups spawns it and calls DropOut, which starts
 * every tween. Awake records the image and label local positions. OnReturnedToPool kills their
 * tweens and restores those positions and full alpha.
 */
using System;
using elbeRo.Audio;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Pooling;
using UnityEngine;
using UnityEngine.UI;

namespace Exploreres.UI.Shared
{
#region Class: ItemCollectPopup

    [AddComponentMenu("Explorers/UI/Shared/UI: Item Collect Popup")]
    public sealed class ItemCollectPopup : CachedMonoBehaviour
    {
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        Image image = null;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        Text    messageText = null;

        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        GameObject effect = null;

        /// <summary>
        /// Captured once in Awake; the tweens move the image and label away from these, and
        /// OnReturnedToPool puts them back.
        /// </summary>
        Vector3 initialImagePosition;
        Vector3 initialLabelPosition;

        [SerializeField]
        MinMaxFloat curve           = new MinMaxFloat(-1.0f, 0.0f);
        [SerializeField]
        float       messageUpMovement = 100.0f;
        /// <summary>
        /// Flight time in seconds; both fades start at 75% of it and end with it, e.g. 0.75 s to
        /// 1.0 s for the default 1.
        /// </summary>
        [SerializeField]
        float       pathTime        = 1.0f;
        [SerializeField]
        GoEaseType  pathEaseType    = GoEaseType.QuadIn;

        public ItemCollectPopup() { }

        protected override void Awake()
        {
            base.Awake();

            initialImagePosition = image.transform.localPosition;
            initialLabelPosition = messageText.transform.localPosition;
        }

        public void DropOut(Sprite sprite, string text, Vector3 from, Vector3 to, AudioObject collectSound = null, AudioObject endSound = null, System.Action onCompleted = null)
        {
            // The effect is spawned at from under the popup's parent rather than under the popup
            // itself.
            GameObjectPool.Instantiate(effect, cachedTransform.parent, from);

            image.ApplySprite(sprite);
            image.gameObject.SetActive(sprite != null);
            messageText.text = text;
            
            cachedTransform.position = from;

            Vector3 normalizedPath    = (to - from).normalized;
            // normalUp is the path direction crossed with forward, so it lies in the XY plane.
            // From (0,0,0) to (10,0,0) gives normalUp (0,-1,0) and middle (5,0,0), so a random
            // value of -0.5 puts the bend at (5,0.5,0). If from equals to, both vectors are zero
            // and there is no bend.
            Vector3 normalUp          = Vector3.Cross(normalizedPath, Vector3.forward).normalized;
            Vector3 middle            = from + (to - from) * 0.5f;

            Vector3[] vectorPath = new Vector3[]
            {
                from,
                from,
                middle + normalUp * curve.RandomRange(),
                to,
                to
            };

            GoSpline path = new GoSpline(vectorPath);
            // Only the image travels the path; the popup root stays at from.
            Go.to(image.transform, pathTime, new GoTweenConfig().positionPath(path).setEaseType(pathEaseType));

            Go.to(image, pathTime * 0.25f, new GoTweenConfig().colorProp("color", new Color(image.color.r, image.color.g, image.color.b, 0.0f)).setDelay(pathTime * 0.75f));

            Go.to(messageText.rectTransform, 1.0f, new GoTweenConfig().setDelay(pathTime * 0.25f).anchoredPosition(cachedTransform.up * messageUpMovement, true));
            // This fade ends at 0.75 + 0.25 of pathTime, the end of the flight. Its callback
            // finishes the popup: end sound, onCompleted, then return to the pool.
            Go.to(messageText, pathTime * 0.25f, new GoTweenConfig().setDelay(pathTime * 0.75f).colorProp("color", new Color(messageText.color.r, messageText.color.g, messageText.color.b, 0.0f)).onComplete(t =>
            {
                if (endSound)
                {
                    AudioManager.Play(endSound);
                }

                if (onCompleted != null)
                {
                    onCompleted();
                }

                GameObjectPool.ReturnToPool(cachedGameObject);
            }));

            if (collectSound)
            {
                AudioManager.Play(collectSound);
            }
        }

        /// <summary>
        /// Kills every tween on the image and label and resets their positions and alpha, so a
        /// reused popup does not start faded or displaced.
        /// </summary>
        void OnReturnedToPool()
        {
            Go.killAllTweensWithTarget(image.transform);
            Go.killAllTweensWithTarget(image);

            image.transform.localPosition = initialImagePosition;
            image.color = new Color(image.color.r, image.color.g, image.color.b, 1.0f);

            Go.killAllTweensWithTarget(messageText.transform);
            Go.killAllTweensWithTarget(messageText);

            messageText.transform.localPosition = initialLabelPosition;
            messageText.color = new Color(messageText.color.r, messageText.color.g, messageText.color.b, 1.0f);
        }
    }

#endregion
}
