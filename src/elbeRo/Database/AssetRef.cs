using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace elbeRo.Database
{
    #region Class: AssetRef

    /// <summary>
    /// Saved reference to an asset: only the asset's Id is stored, and the asset is found again
    /// through <see cref="RuntimeDatabaseManager"/> (null when no database holds it).
    /// </summary>
    [Serializable]
    [DataContract]
    public class AssetRef<T> where T : IdAsset
    {
        [SerializeField]
        [DataMember]
        private string id = IdAsset.InvalidId;

        [NonSerialized]
        [IgnoreDataMember]
        private T asset = null;

        public AssetRef(T asset)
        {
            this.asset = asset;
            id = asset ? asset.Id : IdAsset.InvalidId;
        }

        public static implicit operator AssetRef<T>(T asset)
        {
            return new AssetRef<T>(asset);
        }

        /// <summary>
        /// A null reference gives null.
        /// </summary>
        public static implicit operator T(AssetRef<T> reference)
        {
            if (ReferenceEquals(reference, null))
            {
                return null;
            }
            if (!reference.asset)
            {
                RuntimeDatabaseManager.TryGetAsset(reference.id, out reference.asset);
            }
            return reference.asset;
        }
    }

    #endregion
}
