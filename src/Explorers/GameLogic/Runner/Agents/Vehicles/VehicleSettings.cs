using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using elbeRo.Database;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents.Vehicles
{
    /// <summary>
    /// Abstract asset class that describes a vehicle.
    /// </summary>
    public abstract class VehicleSettings : IdAsset
    {
        /// <summary>
        /// Prefab and main texture are both required by the asset verifier.
        /// </summary>
        [SerializeField] [VerifyNotNull] private GameObject prefab;
        [SerializeField] [VerifyNotNull] private Texture2D mainTexture;
        /// <summary>
        /// Serialized as a plain int with no range check, so zero or negative values are allowed.
        /// </summary>
        [SerializeField] private int health;
        /// <summary>
        /// These three sounds are optional, so callers must handle a null value.
        /// </summary>
        [SerializeField] private AudioObject drivingSound;
        [SerializeField] private AudioObject crashingSound;
        [SerializeField] private AudioObject boostingSound;

        /// <summary>
        /// Gets the prefab.
        /// </summary>
        public GameObject Prefab
        {
            get { return prefab; }
        }

        /// <summary>
        /// Gets the main texture.
        /// </summary>
        public Texture2D MainTexture
        {
            get { return mainTexture; }
        }

        /// <summary>
        /// Gets the health.
        /// </summary>
        public int Health
        {
            get { return health; }
        }

        /// <summary>
        /// Gets the boost sound effect.
        /// </summary>
        public AudioObject BoostingSound
        {
            get { return boostingSound; }
        }

        /// <summary>
        /// Gets the crash sound effect.
        /// </summary>
        public AudioObject CrashingSound
        {
            get { return crashingSound; }
        }

        /// <summary>
        /// Gets the driving sound effect.
        /// </summary>
        public AudioObject DrivingSound
        {
            get { return drivingSound; }
        }
    }
}
