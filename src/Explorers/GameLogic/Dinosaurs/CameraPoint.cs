/*
 * Camera placement marker that, when it has a target, turns itself every frame, edit mode
 * included, to face the target position plus an offset. It also exposes the field of view to use
 * from it. BaseUpgradeManager finds one among the current base's children.
 */
using elbeRo.General;

using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs
{
    [System.Serializable]
    [ExecuteInEditMode]
    [AddComponentMenu("Explorers/GameLogic/Dinosaurs/Camerapoint")]
    public class CameraPoint : CachedMonoBehaviour
    {
        #region Fields
        [SerializeField]
        private Transform target;
        [SerializeField]
        private Vector3 targetOffset;
        [SerializeField]
        [Range(1.0f, 179.0f)]
        private float fieldOfView = 60.0f;

        #endregion

        #region Constructors

        #endregion

        /// <summary>
        /// Returns the available field of view of this camera in degree.
        /// </summary>
        public float FieldOfView { get { return fieldOfView; } }

        #region MonoBehaviour Methods

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        private void OnDisable()
        {
        }

        private void Update()
        {
            if (target) {
                // The aim point is target plus offset. For example, a target at (0,0,10), an
                // offset of (0,2,0) and this point at the origin give the direction (0,2,10),
                // which tilts the view slightly upward.
                cachedTransform.rotation = Quaternion.LookRotation(target.position + targetOffset - cachedTransform.position);
            }
        }

        #endregion
    }
}
