/*
 * Player's collection of EnclosureRecord objects, with lookups that return the existing record for
 * a settings asset or create and add one.
 */
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Player;

using elbeRo.Database;
using elbeRo.Serialization;

using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace Explorers.GameLogic.World.Base
{
    [Serializable]
    [DataContract]
    public sealed class EnclosureRuntimeDatabase : RuntimeDatabase<EnclosureRecord>
    {
        public EnclosureRuntimeDatabase(EnclosureRuntimeDatabase rhs) : base(rhs) { }
        public EnclosureRuntimeDatabase() { }

        /// <summary>
        /// Matches on the settings asset each record resolves from its id, and the first match
        /// wins. A new record, starting with the asset's unlock state, is created and added only
        /// when none matches.
        /// </summary>
        public EnclosureRecord LoadOrCreateRecord(EnclosureSettings settings)
        {
            EnclosureRecord record = FindFirst((EnclosureRecord r) => { return r.Settings == settings;  });
            if (!record)
            {
                record = new EnclosureRecord(settings);
                Add(record);
            }
            return record;
        }

        /// <summary>
        /// Returns null when no settings asset has the given id; otherwise it behaves like the
        /// asset overload.
        /// </summary>
        public EnclosureRecord LoadOrCreateRecord(string settingsId)
        {
            EnclosureSettings settings;
            if(RuntimeDatabaseManager.TryGetAsset(settingsId, out settings))
            {
                return LoadOrCreateRecord(settings);
            }
            return null;
        }
    }
}
