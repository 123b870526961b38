/*
 * Serializable per-player record that pairs a BaseUpgradeSettings asset reference with its own
 * unlocked flag. Only the two backing fields are data members; the properties are ignored by
 * serialization. The constructor seeds the flag from the asset's default.
 */
using System;
using System.Runtime.Serialization;

using elbeRo.Database;
using elbeRo.Serialization;

using UnityEngine;

using Explorers.GameLogic.Player;

namespace Explorers.GameLogic.BaseUpgrades
{
    [Serializable]
    [DataContract]
    public sealed class BaseUpgradeSettingsRecord : SerializedUnique
    {
        [SerializeField]
        [DataMember]
        private AssetRef<BaseUpgradeSettings> baseUpgradeSettings;

        [SerializeField]
        [DataMember]
        private bool unlocked;

        public BaseUpgradeSettingsRecord(BaseUpgradeSettings baseUpgradeSettings)
        {
            // The asset is stored through the AssetRef field's implicit conversion, and Settings
            // converts it back.
            this.baseUpgradeSettings = baseUpgradeSettings;
            Unlocked = baseUpgradeSettings.Unlocked;
        }

        #region Properties
        [IgnoreDataMember]
        public BaseUpgradeSettings Settings { get { return baseUpgradeSettings; } }

        [IgnoreDataMember]
        public bool Unlocked
        {
            get { return unlocked; }
            set { unlocked = value; }
        }
        #endregion

        public override string ToString()
        {
            // Used by BaseUpgradeManager's upgrade log and shows the asset's Unity object name.
            return "Record of " + Settings.name;
        }
    }
}
