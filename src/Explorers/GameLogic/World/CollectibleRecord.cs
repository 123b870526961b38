/*
 * Saved data for one collectible: the item it grants, where it stands, whether it collects itself,
 * and the guid of the spawnpoint it came from when it was placed at one. Position and rotation are
 * stored in serializable wrapper types and converted through the properties.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

using elbeRo.Serialization;

using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Items;

namespace Explorers.GameLogic.World
{
    [Serializable, DataContract]
    public sealed class CollectibleRecord : elbeRo.Serialization.SerializedUnique
    {
        [SerializeField, DataMember]
        ItemRecord itemRecord;
        [SerializeField, DataMember]
        private string spawnpointSettingsId = null;
        [SerializeField, DataMember]
        private SerializedVector3 position = null;
        [SerializeField, DataMember]
        private SerializedQuaternion rotation = null;
        [SerializeField, DataMember]
        private bool autoCollect = false;

        [IgnoreDataMember] public string SpawnpointSettingsId { get { return spawnpointSettingsId; } }
        [IgnoreDataMember] public ItemRecord ItemRecord { get { return itemRecord; } }
        [IgnoreDataMember] public Vector3 Position { get { return position; } set { position = value; } }
        [IgnoreDataMember] public Quaternion Rotation { get { return rotation; } set { rotation = value; } }
        [IgnoreDataMember] public bool AutoCollect { get { return autoCollect; } set { autoCollect = value; } }

        /// <summary>
        /// The chained constructor runs first and sets the spawnpoint id to null, so the guid
        /// assigned here is the value that remains.
        /// </summary>
        public CollectibleRecord(Spawnpoint spawnpoint, ItemRecord itemRecord, bool autoCollect) : this(spawnpoint.position, spawnpoint.rotation, itemRecord, autoCollect)
        {
            spawnpointSettingsId = spawnpoint.Guid;
        }

        /// <summary>
        /// Records made from a bare position have no spawnpoint id.
        /// </summary>
        public CollectibleRecord(Vector3 position, Quaternion rotation, ItemRecord itemRecord, bool autoCollect)
        {
            this.itemRecord = itemRecord;
            this.spawnpointSettingsId = null;
            this.position = position;
            this.rotation = rotation;
            this.autoCollect = autoCollect;
        }
    }
}
