/*
 * Serializable entry pairing a layer mask with a sound effect and a particle effect GameObject.
 */
using System;
using elbeRo.Audio;
using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs
{
    #region Struct: FootstepMapping

    [Serializable]
    public struct FootstepMapping
    {
        public LayerMask   layermask;
        public AudioObject soundEffect;
        public GameObject  particleEffect;
    }

    #endregion
}
