/*
 * Holds a set of CameraPoints and forces the rig to face rigDirection by resetting its rotation
 * every frame, including in edit mode. Cameras are looked up by GameObject name.
 */
using System.Linq;

using elbeRo.AssetVerifier.Attributes;

using elbeRo.General;

using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs
{
    [AddComponentMenu("Explorers/GameLogic/Dinosaurs/Camera Rig")]
    [ExecuteInEditMode]
    public class CameraRig : CachedMonoBehaviour
    {
        #region Fields

        [VerifyContiguous]
        [SerializeField]
        private CameraPoint[] cameras;

        [HideInInspector]
        [SerializeField]
        private Vector3 rigDirection = Vector3.forward;

        #endregion

        #region Constructors

        #endregion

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
            // Any rotation applied elsewhere is overwritten here on the next frame.
            transform.rotation = Quaternion.LookRotation(rigDirection);
        }

        #endregion

        public CameraPoint FindCameraByName(string name)
        {
            // With duplicate names, the first in array order wins. With no match, the result is
            // null.
            return cameras.FirstOrDefault(camera => camera.name == name);
        }
    }
}
