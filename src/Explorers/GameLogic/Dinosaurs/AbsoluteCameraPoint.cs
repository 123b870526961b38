/*
 * A sealed CameraPoint subclass with no members of its own. It aims and reports field of view
 * exactly like CameraPoint but is a distinct component type.
 */
using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs
{
    [System.Serializable]
    [ExecuteInEditMode]
    [AddComponentMenu("Explorers/GameLogic/Dinosaurs/AbsoluteCameraPoint")]
    public sealed class AbsoluteCameraPoint : CameraPoint
    {
        #region Constructors
        #endregion

        #region MonoBehaviour Methods
        #endregion
    }
}
