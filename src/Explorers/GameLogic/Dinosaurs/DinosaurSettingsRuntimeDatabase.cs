/*
 * The player's collection of dinosaur settings records. LoadOrCreate returns the record for a
 * settings asset or adds a new one, so repeated calls for the same asset share one record.
 * IsUnlocked goes through LoadOrCreate, so asking about an asset not seen before adds a record
 * holding that asset's default unlock state.
 */
using elbeRo.Database;
using elbeRo.Serialization;

namespace Explorers.GameLogic.Dinosaurs
{
    /// <summary>
    /// Collection of all dinosaur settings records of the player
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public sealed class DinosaurSettingsRuntimeDatabase : RuntimeDatabase<DinosaurSettingsRecord>
    {
        public DinosaurSettingsRuntimeDatabase(DinosaurSettingsRuntimeDatabase rhs)
            : base(rhs)
        { }

        public DinosaurSettingsRuntimeDatabase()
            : base()
        { }

        public bool IsUnlocked(DinosaurSettings settings)
        {
            // Querying also has a side effect: an unseen asset gets a new record that is saved
            // with the database.
            DinosaurSettingsRecord record = LoadOrCreate(settings);
            return record.Unlocked;
        }

        /// <summary>
        /// Loads or creates a dinosaur settings record from the given DinosaurSettings
        /// </summary>	
        public DinosaurSettingsRecord LoadOrCreate(DinosaurSettings dinosaurSettings)
        {
            DinosaurSettingsRecord dinosaurSettingsRecord = null;

            if (TryGetByDinosaurSettings(dinosaurSettings, out dinosaurSettingsRecord))
            {
                return dinosaurSettingsRecord;
            }

            dinosaurSettingsRecord = new DinosaurSettingsRecord(dinosaurSettings);
            Add(dinosaurSettingsRecord);

            return dinosaurSettingsRecord;
        }

        /// <summary>
        /// Tries to get a dinosaur settings record by its DinosaurSettings. Returns true if successful and contains that record
        /// </summary>
        private bool TryGetByDinosaurSettings(DinosaurSettings dinosaurSetting, out DinosaurSettingsRecord dinosaurSettingsRecord)
        {
            // Linear scan that returns the first record whose settings match.
            dinosaurSettingsRecord = null;
            foreach (DinosaurSettingsRecord currentDinosaurSettingsRecord in this)
            {
                if (currentDinosaurSettingsRecord.Settings)
                {
                    if (currentDinosaurSettingsRecord.Settings == dinosaurSetting)
                    {
                        dinosaurSettingsRecord = currentDinosaurSettingsRecord;
                        return true;
                    }
                }
                else
                {
                    // A record whose settings asset does not resolve is skipped and logged on
                    // every scan that passes it.
                    UnityEngine.Debug.LogError("There is an dinosaur inside the dinosaur runtime database that does not map to an asset.");
                }
            }

            return false;
        }
    }
}
