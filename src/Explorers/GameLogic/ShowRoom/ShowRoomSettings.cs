using elbeRo.AssetVerifier.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace Explorers.GameLogic.ShowRoom
{
    /// <summary>
    /// Describes an object in a show room.
    /// </summary>
    public class ShowRoomSettings : IdAsset
    {
        /// <summary>
        /// Prefab that ShowRoomManager spawns; it needs a ShowRoomToyset component.
        /// </summary>
        [SerializeField] [VerifyNotNull] private GameObject prefab;

        /// <summary>
        /// Gets the prefab.
        /// </summary>
        public GameObject Prefab
        {
            get { return prefab; }
        }
    }
}
