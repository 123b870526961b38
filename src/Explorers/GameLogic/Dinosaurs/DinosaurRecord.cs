/*
 * Serializable save data for one dinosaur: its settings asset, the enclosure it belongs to and the
 * id of its spawnpoint in that enclosure. It also holds a runtime controller link that is never
 * saved. The Spawnpoint getter resolves the stored id on every call through the enclosure record's
 * live enclosure, so it returns null until that enclosure exists.
 */
using System;
using System.Runtime.Serialization;

using UnityEngine;

using elbeRo.Serialization;
using elbeRo.Database;

using Explorers.GameLogic.World;
using Explorers.GameLogic.World.Base;
using Explorers.GameLogic.Player;
using Explorers.Database;
using elbeRo.Localization;

namespace Explorers.GameLogic.Dinosaurs
{
    /// <summary>
    /// Saved dinosaur data
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class DinosaurRecord : SerializedUnique
    {
        [SerializeField]
        [DataMember]
        private AssetRef<DinosaurSettings> settings;

        /// <summary>
        /// Only the spawnpoint's Guid is saved; setting a null Spawnpoint stores null here.
        /// </summary>
        [SerializeField]
        [DataMember]
        private string spawnpointId;

        /// <summary>
        /// Set by DinosaurManager when the dinosaur is spawned and left out of both serializers, so
        /// a loaded record starts without a controller and can be spawned.
        /// </summary>
        [NonSerialized]
        [IgnoreDataMember]
        private DinosaurController controller;

        [SerializeField]
        [DataMember]
        private EnclosureRecordRef enclosure = new EnclosureRecordRef();

        public DinosaurRecord(DinosaurSettings settings, string name)
        {
            this.settings = settings;
        }

        [IgnoreDataMember]
        public DinosaurSettings Settings
        {
            get
            {
                return settings;
            }
        }

        [IgnoreDataMember]
        public DinosaurController Controller
        {
            get
            {
                return controller;
            }
            set
            {
                controller = value;
            }
        }

        [IgnoreDataMember]
        public DinosaurAgent Agent
        {
            get
            {
                // The bool check also treats a destroyed controller as absent and returns null.
                if (controller)
                    return controller.Agent;

                return null;
            }
        }

        [IgnoreDataMember]
        public EnclosureRecord Enclosure
        {
            get
            {
                return enclosure.Record;
            }
            set
            {
                enclosure.Record = value;
            }
        }

        [IgnoreDataMember]
        public Spawnpoint Spawnpoint
        {
            get
            {
                EnclosureRecord enclosureRecord = Enclosure;
                // Both the enclosure record and its live Enclosure must exist before the id can be
                // looked up.
                if (enclosureRecord && enclosureRecord.Enclosure)
                {
                    return enclosureRecord.Enclosure.GetSpawnpointByGuid(spawnpointId);
                }

                return null;
            }
            set
            {
                spawnpointId = value != null ? value.Guid : null;
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
        }

        public string GetLocalizedName()
        {
            // The settings asset's name is the localization key, so Settings must be set.
            return Localizer.Get(Settings.name);
        }
    }
}
