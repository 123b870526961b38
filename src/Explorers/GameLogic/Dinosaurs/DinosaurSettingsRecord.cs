/*
 * Saved per-player unlock state for one dinosaur settings asset. A new record copies the asset's
 * default Unlocked flag, and from then on the saved flag can change on its own.
 */
using System;
using System.Runtime.Serialization;

using UnityEngine;

using elbeRo.Serialization;
using elbeRo.Database;

namespace Explorers.GameLogic.Dinosaurs
{
    /// <summary>
    /// Saved dinosaur settings data
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class DinosaurSettingsRecord : SerializedUnique
    {
        [SerializeField]
        [DataMember]
        private AssetRef<DinosaurSettings> dinosaurSettings;

        [SerializeField]
        [DataMember]
        private bool unlocked;

        public DinosaurSettingsRecord(DinosaurSettings dinosaurSettings)
        {
            this.dinosaurSettings = dinosaurSettings;
            // Copied once here; later changes to the asset's default do not reach existing
            // records.
            Unlocked = dinosaurSettings.Unlocked;
        }

        [IgnoreDataMember]
        public DinosaurSettings Settings
        {
            get
            {
                return dinosaurSettings;
            }
        }

        [IgnoreDataMember]
        public bool Unlocked
        {
            get
            {
                return unlocked;
            }
            set
            {
                unlocked = value;
            }
        }
    }
}
