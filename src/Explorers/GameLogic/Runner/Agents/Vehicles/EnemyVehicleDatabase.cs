using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents.Vehicles
{
    /// <summary>
    /// Database for storing vehicles.
    /// </summary>
    public sealed class EnemyVehicleDatabase : AbstractGenericObjectDatabase<EnemyVehicleSettings>
    {
    }
}
