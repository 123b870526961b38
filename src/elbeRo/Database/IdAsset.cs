using UnityEngine;

namespace elbeRo.Database
{
    #region Class: IdAsset

    /// <summary>
    /// An asset with a unique string Id, found again through the asset databases.
    /// </summary>
    public class IdAsset : ScriptableObject, IIdAsset
    {
        /// <summary>
        /// The Id of no asset.
        /// </summary>
        public const string InvalidId = "";

        [SerializeField]
        private string id = InvalidId;

        public string Id
        {
            get { return id; }
        }
    }

    #endregion
}
