using UnityEngine;

namespace elbeRo.General
{
    #region Class: CachedMonoBehaviour

    /// <summary>
    /// MonoBehaviour that keeps its Transform, GameObject and RectTransform at hand. The cache is
    /// filled in Awake, or on first use when read before Awake (for example on an inactive
    /// object).
    /// </summary>
    public class CachedMonoBehaviour : MonoBehaviour
    {
        private Transform transformCache = null;
        private GameObject gameObjectCache = null;
        private RectTransform rectTransformCache = null;

        /// <summary>
        /// Null when the object has a plain Transform.
        /// </summary>
        public RectTransform cachedRectTransform
        {
            get
            {
                if (!rectTransformCache)
                {
                    rectTransformCache = cachedTransform as RectTransform;
                }
                return rectTransformCache;
            }
        }

        public Transform cachedTransform
        {
            get
            {
                if (!transformCache)
                {
                    transformCache = transform;
                }
                return transformCache;
            }
        }

        public GameObject cachedGameObject
        {
            get
            {
                if (!gameObjectCache)
                {
                    gameObjectCache = gameObject;
                }
                return gameObjectCache;
            }
        }

        #region Unity Messages

        /// <summary>
        /// Subclasses that override this must call base.Awake().
        /// </summary>
        protected virtual void Awake()
        {
            transformCache = transform;
            gameObjectCache = gameObject;
            rectTransformCache = transformCache as RectTransform;
        }

        /// <summary>
        /// Hook for subclasses; the base has nothing to do when the object is enabled.
        /// </summary>
        protected virtual void OnEnable()
        {
        }

        #endregion
    }

    #endregion
}
