using System;
using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Database
{
    #region Class: AbstractGenericObjectDatabase

    /// <summary>
    /// Asset database holding a serialized list of T assets. Lookups by Id need Initialize first;
    /// the predicate searches run over the list in its order.
    /// </summary>
    public abstract class AbstractGenericObjectDatabase<T> : ScriptableObject, IObjectDatabase where T : IdAsset
    {
        [SerializeField]
        private List<T> objects = new List<T>();

        [NonSerialized]
        private Dictionary<string, T> objectsById = null;

        public Type ObjectType
        {
            get { return typeof(T); }
        }

        public bool IsInitialized
        {
            get { return objectsById != null; }
        }

        #region Methods

        /// <summary>
        /// Indexes the assets by Id; empty entries are skipped and the first asset of an Id wins.
        /// </summary>
        public void Initialize()
        {
            objectsById = new Dictionary<string, T>();
            for (int i = 0; i < objects.Count; i++)
            {
                T asset = objects[i];
                if (asset && !objectsById.ContainsKey(asset.Id))
                {
                    objectsById.Add(asset.Id, asset);
                }
            }
        }

        public void Shutdown()
        {
            objectsById = null;
        }

        public bool TryGetAsset(string id, out IIdAsset asset)
        {
            T result = null;
            bool found = IsInitialized && id != null && objectsById.TryGetValue(id, out result);
            asset = result;
            return found;
        }

        public int GetAssetCount()
        {
            return objects.Count;
        }

        public IIdAsset GetAssetAt(int index)
        {
            return objects[index];
        }

        /// <summary>
        /// Returns a new list with the matching assets.
        /// </summary>
        public List<IIdAsset> FindAll(Predicate<IIdAsset> predicate)
        {
            var result = new List<IIdAsset>();
            for (int i = 0; i < objects.Count; i++)
            {
                if (predicate(objects[i]))
                {
                    result.Add(objects[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Appends the matching assets to the caller's list.
        /// </summary>
        public void FindAll(IList<T> result, Predicate<T> predicate)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                if (predicate(objects[i]))
                {
                    result.Add(objects[i]);
                }
            }
        }

        /// <summary>
        /// The first matching asset, or null.
        /// </summary>
        public T FindFirst(Predicate<T> predicate)
        {
            return objects.Find(predicate);
        }

        IIdAsset IObjectDatabase.FindFirst(Predicate<IIdAsset> predicate)
        {
            return objects.Find(asset => predicate(asset));
        }

        #endregion
    }

    #endregion
}
