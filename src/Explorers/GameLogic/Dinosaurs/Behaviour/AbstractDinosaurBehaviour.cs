/*
 * Abstract ScriptableObject base for dinosaur behaviours. It holds a hidden reference to its
 * DinosaurSettings and a main texture, both exposed read-only. OnEnable hides the asset from the
 * hierarchy; overrides need to call base to keep that.
 */
using elbeRo.AssetVerifier.Attributes;
using Explorers.GameLogic.Runner;

using elbeRo.Attributes;
using elbeRo.Database;

using UnityEngine;

namespace Explorers.GameLogic.Dinosaurs.Behaviour
{
    [DisallowMultipleComponent(typeof(AbstractDinosaurBehaviour))]
    public abstract class AbstractDinosaurBehaviour : ScriptableObject
    {
        #region Fields
        [HideInInspector]
        [SerializeField]
        private DinosaurSettings dinosaurSettings;

        [SerializeField]
        [Preview(typeof(Texture))]
        private Texture2D mainTexture;

        #endregion

        #region Properties

        public DinosaurSettings Settings
        {
            get { return dinosaurSettings; }
        }

        public Texture2D MainTexture
        {
            get { return mainTexture; }
        }
        #endregion

        #region MonoBehaviour Methods

        protected virtual void OnEnable()
        {
            hideFlags = HideFlags.HideInHierarchy;
        }

        #endregion
    }
}
