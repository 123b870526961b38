/*
 * A ScriptableObject, hidden from the hierarchy, that holds an id and an ordered list of show room
 * settings, read only through its indexer and Count. The show room database keeps one of these and
 * copies its entries out in this order.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Database;
using System.Collections.Generic;
using UnityEngine;

namespace Explorers.GameLogic.ShowRoom
{
    /// <summary>
    /// Reorderable list for storing show room items.
    /// </summary>
    public sealed class ShowRoomReorderableList : ScriptableObject, IIdAsset
    {
        [SerializeField]
        [Guid]
        [VerifyNotNullOrEmpty]
        private string id;

        [SerializeField]
        [HideInInspector]
        [VerifyContiguous]
        private List<ShowRoomSettings> objects = new List<ShowRoomSettings>();

        /// <summary>
        /// Gets a list <see cref="ShowRoomSettings" />.
        /// </summary>
        public ShowRoomSettings this[int index]
        {
            get { return objects[index]; }
        }

        public int Count
        {
            get { return objects.Count; }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        public string Id
        {
            get { return id; }
        }

        private void OnEnable()
        {
            // Unity calls OnEnable on load. The null check gives the indexer and Count a list to
            // read even if deserialization left the field empty.
            hideFlags = HideFlags.HideInHierarchy;
            if (objects == null)
            {
                objects = new List<ShowRoomSettings>();
            }
        }
    }
}
