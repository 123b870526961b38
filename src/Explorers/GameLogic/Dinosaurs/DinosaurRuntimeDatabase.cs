using elbeRo.Database;
using elbeRo.Serialization;

namespace Explorers.GameLogic.Dinosaurs
{
    /// <summary>
    /// Collection of all dinosaur records of the player
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public sealed class DinosaurRuntimeDatabase : RuntimeDatabase<DinosaurRecord>
    {
        public DinosaurRuntimeDatabase(DinosaurRuntimeDatabase rhs)
            : base(rhs)
        { }

        public DinosaurRuntimeDatabase()
            : base()
        { }

        /// <summary>
        /// Loads or creates a dinosaur record from the given DinosaurSettings
        /// </summary>	
        public DinosaurRecord LoadOrCreate(DinosaurSettings dinosaurSettings)
        {
            DinosaurRecord dinosaurRecord = null;

            if (TryGetByDinosaurSettings(dinosaurSettings, out dinosaurRecord))
            {
                return dinosaurRecord;
            }

            dinosaurRecord = new DinosaurRecord(dinosaurSettings, null);
            Add(dinosaurRecord);

            return dinosaurRecord;
        }
        
        /// <summary>
        /// Tries to get a dinosaur record by its DinosaurSettings. Returns true if successful and contains that record
        /// </summary>
        public bool TryGetByDinosaurSettings(DinosaurSettings dinosaurSetting, out DinosaurRecord dinosaurRecord)
        {
            dinosaurRecord = null;
            foreach (DinosaurRecord currentDinosaurRecord in this)
            {
                if (currentDinosaurRecord.Settings)
                {
                    if (currentDinosaurRecord.Settings == dinosaurSetting)
                    {
                        dinosaurRecord = currentDinosaurRecord;
                        return true;
                    }
                }
                else
                {
                    UnityEngine.Debug.LogError("There is an dinosaur inside the dinosaur runtime database that does not map to an asset.");
                }
            }

            return false;
        }
    }
}
