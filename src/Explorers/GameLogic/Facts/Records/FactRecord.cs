/*
 * Saved per-player state of one fact: its FactSettings asset and whether the player has unlocked
 * it.
 */
using System;
using System.Runtime.Serialization;

using UnityEngine;

using elbeRo.Serialization;
using elbeRo.Database;
using elbeRo.Extensions;

namespace Explorers.GameLogic.Facts.Records
{
    /// <summary>
    /// Saved fact data
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class FactRecord : SerializedUnique
    {
        [SerializeField]
        [DataMember]
        private AssetRef<FactSettings> fact;

        [SerializeField]
        [DataMember]
        private bool isUnlocked;

        /// <summary>
        /// A new record starts locked, because isUnlocked keeps its default of false.
        /// </summary>
        public FactRecord(FactSettings factSettings, int cycles = 0)
        {
            fact = factSettings;
        }

        [IgnoreDataMember]
        public FactSettings Settings
        {
            get
            {
                return fact;
            }
        }

        [IgnoreDataMember]
        public bool IsUnlocked
        {
            get
            {
                return isUnlocked;
            }

            set
            {
                isUnlocked = value;
            }
        }

        public string GetLocalizedDescription()
        {
            // Settings must resolve, and its description key is translated through GetLocalized.
            return Settings.Description.GetLocalized();
        }
    }
}
