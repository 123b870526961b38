/*
 * Pooled popup that flies a score text along a randomly bent spline and fades it through a
 * CanvasGroup before returning itself to the pool. Unlike ItemCollectPopup, the whole popup
 * transform follows the path. The completion callback hangs on the path tween.
 */
using elbeRo.General;
using elbeRo.Pooling;
using UnityEngine;
using UnityEngine.UI;

namespace Exploreres.UI.Shared
{
#region Class: ScorePopup

    [AddComponentMenu("Explorers/UI/Shared/UI: Score Popup")]
    public sealed class ScorePopup : CachedMonoBehaviour
    {
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        Text messageText = null;

        /// <summary>
        /// Fetched from the same GameObject in Awake; its alpha is forced to 1 there and again in
        /// OnReturnedToPool.
        /// </summary>
        CanvasGroup cachedCanvasGroup = null;

        [SerializeField]
        MinMaxFloat curve    = new MinMaxFloat(-1.0f, 0.0f);
        [SerializeField]
        float       pathTime = 1.0f;
        [SerializeField]
        GoEaseType  pathEaseType = GoEaseType.QuadIn;

        public ScorePopup() { }

        protected override void Awake()
        {
            base.Awake();

            cachedCanvasGroup = GetComponent<CanvasGroup>();
            cachedCanvasGroup.alpha = 1.0f;
        }

        public void DropOut(string text, Vector3 from, Vector3 to, System.Action onCompleted = null)
        {
            messageText.text         = text;
            cachedTransform.position = from;

            // Same construction as ItemCollectPopup: the middle control point is pushed along the
            // path's normal by a value drawn from curve.
            Vector3 normalizedPath   = (to - from).normalized;
            Vector3 normalUp         = Vector3.Cross(normalizedPath, Vector3.forward).normalized;
            Vector3 middle           = from + (to - from) * 0.5f;

            Vector3[] vectorPath = new Vector3[]
            {
                from,
                from,
                middle + normalUp * curve.RandomRange(),
                to,
                to
            };

            GoSpline path = new GoSpline(vectorPath);

            // The path tween lasts pathTime; its completion invokes onCompleted and then returns
            // the popup to the pool.
            Go.to(cachedTransform  , pathTime, new GoTweenConfig().positionPath(path).setEaseType(pathEaseType).onComplete(t => 
            {
                if (onCompleted != null)
                {
                    onCompleted();
                }

                GameObjectPool.ReturnToPool(cachedGameObject);
            }));

            // The fade starts at 75% of pathTime and ends with the path, e.g. 0.75 s to 1.0 s for
            // pathTime 1.
            Go.to(cachedCanvasGroup, pathTime * 0.25f, new GoTweenConfig().floatProp("alpha", 0.0f).setDelay(pathTime * 0.75f));
        }

        /// <summary>
        /// Position needs no reset here because DropOut sets it to from each time.
        /// </summary>
        void OnReturnedToPool()
        {
            Go.killAllTweensWithTarget(cachedTransform);
            Go.killAllTweensWithTarget(cachedCanvasGroup);
            cachedCanvasGroup.alpha = 1.0f;
        }
    }

#endregion
}
