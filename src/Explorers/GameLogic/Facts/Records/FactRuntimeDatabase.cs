using System;
using System.Runtime.Serialization;

using elbeRo.Audio;
using elbeRo.Database;
using elbeRo.Serialization;

using Explorers.GameLogic;

using UnityEngine;

namespace Explorers.GameLogic.Facts.Records
{
    /// <summary>
    /// Collection of all fact records of the player
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class FactRuntimeDatabase : RuntimeDatabase<FactRecord>
    {
        public FactRuntimeDatabase(FactRuntimeDatabase rhs)
            : base(rhs)
        { }

        public FactRuntimeDatabase()
            : base()
        { }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {}

        /// <summary>
        /// Loads or creates a fact record from the given FactSettings
        /// </summary>	
        public FactRecord LoadOrCreate(FactSettings factSettings)
        {
            FactRecord factRecord = null;

            if (TryGetByFactSettings(factSettings, out factRecord))
            {
                return factRecord;
            }

            factRecord = new FactRecord(factSettings, 0);
            Add(factRecord);

            return factRecord;
        }

        /// <summary>
        /// Tries to get a fact record by its FactSettings. Returns true if successful and contains that record
        /// </summary>
        public bool TryGetByFactSettings(FactSettings factSetting, out FactRecord factRecord)
        {
            factRecord = null;
            foreach (FactRecord currentFactRecord in this)
            {
                if (currentFactRecord.Settings && currentFactRecord.Settings == factSetting)
                {
                    factRecord = currentFactRecord;
                    return true;
                }
            }

            return false;
        }
    }
}
