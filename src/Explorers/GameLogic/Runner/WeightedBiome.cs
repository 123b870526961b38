using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Math;
using UnityEngine;

namespace Explorers.GameLogic.Runner
{
    /// <summary>
    /// Class for weighting a biome object.
    /// </summary>
#pragma warning disable 0649

    [System.Serializable]
    [AddComponentMenu("Explorers/GameLogic/Runner/Weighted Biome")]
    public sealed class WeightedBiome : IHasRandomWeight
    {
        /// <summary>
        /// The model must be set and the weight must be positive; a biome's chance of being picked
        /// grows with its weight compared to the others.
        /// </summary>
        [SerializeField] [VerifyNotNull] private GameObject model;
        [SerializeField] [Positive] private float randomWeight = 1;

        /// <summary>
        /// Gets the value used for random calculations.
        /// </summary>
        public float RandomWeight
        {
            get { return randomWeight; }
        }

        /// <summary>
        /// Gets the model.
        /// </summary>
        public GameObject Model
        {
			get { return model; }
        }
    }
#pragma warning restore 0649
}
