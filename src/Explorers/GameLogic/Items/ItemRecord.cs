/*
 * Stores one saved item stack, holding a reference to the item asset and a count, both serialized
 * for Unity and for the data-contract serializer. Neither value can change after construction.
 */
using System;
using System.Runtime.Serialization;

using UnityEngine;

using elbeRo.Database;
using elbeRo.Localization;

namespace Explorers.GameLogic.Items
{
    /// <summary>
    /// Saved stack of items: which item and how many.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ItemRecord
    {
        [SerializeField]
        [DataMember]
        private AssetRef<ItemSettings> itemSettings;

        [SerializeField]
        [DataMember]
        private int count;

        public ItemRecord(ItemSettings itemSettings, int count)
        {
            // The settings asset is stored in an AssetRef by implicit conversion.
            this.itemSettings = itemSettings;
            this.count = count;
        }

        [IgnoreDataMember]
        public ItemSettings ItemSettings
        {
            get { return itemSettings; }
        }

        [IgnoreDataMember]
        public int Count
        {
            get { return count; }
        }

        public string GetLocalizedName()
        {
            // The asset's object name is used as the localization key.
            return Localizer.Get(ItemSettings.name);
        }
    }
}
