/*
 * Asset holding an ordered list of BaseUpgradeSettings, exposed read-only through an indexer and
 * Count, with an id for lookups through IIdAsset. OnEnable hides the asset from the hierarchy and
 * makes sure the list exists.
 */
#region using directives

using System.Collections.Generic;

using elbeRo.AssetVerifier.Attributes;

using elbeRo.Attributes;
using elbeRo.Database;

using UnityEngine;

#endregion

namespace Explorers.GameLogic.BaseUpgrades
{
    public sealed class BaseUpgradeReorderableList : ScriptableObject, IIdAsset
    {
        #region Fields

        [VerifyContiguous]
        [SerializeField]
        [HideInInspector]
        private List<BaseUpgradeSettings> upgrades = new List<BaseUpgradeSettings>();

        [VerifyNotNullOrEmpty]
        [Guid]
        [SerializeField]
        private string id;

        #endregion

        #region Properties

        /// <summary>
        /// Valid indices are 0 to Count-1; any other index makes the List indexer throw.
        /// </summary>
        public BaseUpgradeSettings this[int index]
        {
            get { return upgrades[index]; }
        }

        public int Count
        {
            get { return upgrades.Count; }
        }

        public string Id
        {
            get { return id; }
        }

        #endregion

        #region Methods

        private void OnEnable()
        {
            hideFlags = HideFlags.HideInHierarchy;

            // A null list would make both Count and the indexer throw, so an empty list replaces
            // it.
            if (upgrades == null) {
                upgrades = new List<BaseUpgradeSettings>();
            }
        }

        #endregion
    }
}
