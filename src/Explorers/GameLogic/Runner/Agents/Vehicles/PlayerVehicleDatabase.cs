using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents.Vehicles
{
    /// <summary>
    /// Database for storing vehicles.
    /// </summary>
    public sealed class PlayerVehicleDatabase : AbstractGenericObjectDatabase<PlayerVehicleSettings>
    {
        /// <summary>
        /// Vehicle returned through DefaultVehicle; it may be null if it is not set in the asset.
        /// </summary>
        [SerializeField] private PlayerVehicleSettings defaultVehicle;

        /// <summary>
        /// Gets the default <see cref="PlayerVehicleSettings">player vehicle</see>.
        /// </summary>
        public PlayerVehicleSettings DefaultVehicle
        {
            get { return defaultVehicle; }
        }
    }
}
