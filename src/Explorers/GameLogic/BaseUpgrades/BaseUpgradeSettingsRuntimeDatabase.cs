/*
 * Runtime database of BaseUpgradeSettingsRecord entries, looked up by their settings asset.
 * LoadOrCreate scans the records linearly. If no record matches, it adds one seeded with the
 * asset's default unlock state, so IsUnlocked always has a record to read. Records whose asset
 * reference doesn't resolve log an error on every lookup and are skipped.
 */
using System;
using Explorers.GameLogic.Player;

using elbeRo.Database;

using UnityEngine;
using System.Runtime.Serialization;

namespace Explorers.GameLogic.BaseUpgrades
{
    [Serializable]
    [DataContract]
    public sealed class BaseUpgradeSettingsRuntimeDatabase : RuntimeDatabase<BaseUpgradeSettingsRecord>
    {
        #region Constructors

        /// <summary>
        /// Builds a copy from another database through the base constructor.
        /// </summary>
        public BaseUpgradeSettingsRuntimeDatabase (BaseUpgradeSettingsRuntimeDatabase rhs) : base(rhs)
        {
        }

        public BaseUpgradeSettingsRuntimeDatabase () : base()
        {
        }

        #endregion

        #region Methods

        public bool IsUnlocked(BaseUpgradeSettings settings)
        {
            // Asking about an unknown asset adds a record for it as a side effect.
            BaseUpgradeSettingsRecord record = LoadOrCreate(settings);
            return record.Unlocked;
        }

        public BaseUpgradeSettingsRecord LoadOrCreate(BaseUpgradeSettings baseUpgradeSettings)
        {
            BaseUpgradeSettingsRecord record = null;
            if (TryGetByBaseUpgradeSettings(baseUpgradeSettings, out record))
            {
                return record;
            }

            // The new record starts with the asset's Unlocked value, which defaults to true.
            record = new BaseUpgradeSettingsRecord(baseUpgradeSettings);
            Add(record);

            return record;
        }

        private bool TryGetByBaseUpgradeSettings(BaseUpgradeSettings baseUpgradeSetting, out BaseUpgradeSettingsRecord baseUpgradeSettingsRecord)
        {
            baseUpgradeSettingsRecord = null;
            // The scan is linear over every record and returns the first match.
            foreach (BaseUpgradeSettingsRecord record in this)
            {
                // Entries with an unresolved asset never match, so the scan logs them and
                // continues.
                if (record.Settings)
                {
                    if (record.Settings == baseUpgradeSetting)
                    {
                        baseUpgradeSettingsRecord = record;
                        return true;
                    }
                }
                else
                {
                    Debug.LogError("There is an BaseUpgrade inside the BaseUpgrade runtime database that does not map to an asset.");
                }
            }

            return false;
        }

        #endregion
    }
}
