using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents.Vehicles
{
    /// <summary>
    /// Asset class that describes a player vehicle.
    /// </summary>
    public class PlayerVehicleSettings : VehicleSettings
    {
        /// <summary>
        /// Prefab shown for the victory pose; the asset verifier requires it to be set.
        /// </summary>
        [SerializeField] [VerifyNotNull] private GameObject victoryPosePrefab;

        /// <summary>
        /// Gets the victory pose prefab
        /// </summary>
        public GameObject VictoryPosePrefab
        {
            get { return victoryPosePrefab; }
        }
    }
}
