using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents.Vehicles
{
    /// <summary>
    /// Asset class that describes an enemy vehicle.
    /// </summary>
    public class EnemyVehicleSettings : VehicleSettings
    {
    }
}
