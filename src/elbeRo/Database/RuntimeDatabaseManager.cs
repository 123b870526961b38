using System.Collections.Generic;
using UnityEngine;

namespace elbeRo.Database
{
    #region Class: RuntimeDatabaseManager

    /// <summary>
    /// Finds the asset databases: every IObjectDatabase among the assets in the Resources folder
    /// "Databases". They are loaded and initialized on first use.
    /// </summary>
    public static class RuntimeDatabaseManager
    {
        public const string ResourcesFolder = "Databases";

        private static List<IObjectDatabase> databases = null;

        private static List<IObjectDatabase> Databases
        {
            get
            {
                // Loaded again when the cached databases were destroyed, for example by a reset of
                // the engine.
                if (databases == null || (databases.Count > 0 && !(databases[0] as Object)))
                {
                    databases = new List<IObjectDatabase>();
                    foreach (ScriptableObject asset in Resources.LoadAll<ScriptableObject>(ResourcesFolder))
                    {
                        var database = asset as IObjectDatabase;
                        if (database != null)
                        {
                            if (!database.IsInitialized)
                            {
                                database.Initialize();
                            }
                            databases.Add(database);
                        }
                    }
                }
                return databases;
            }
        }

        /// <summary>
        /// The database of T assets (the first one, if there are several).
        /// </summary>
        public static bool TryGetDatabase<T>(out AbstractGenericObjectDatabase<T> database) where T : IdAsset
        {
            List<IObjectDatabase> all = Databases;
            for (int i = 0; i < all.Count; i++)
            {
                database = all[i] as AbstractGenericObjectDatabase<T>;
                if (database != null)
                {
                    return true;
                }
            }
            database = null;
            return false;
        }

        /// <summary>
        /// The asset with this Id that is a T, from any database.
        /// </summary>
        public static bool TryGetAsset<T>(string id, out T asset) where T : IdAsset
        {
            List<IObjectDatabase> all = Databases;
            for (int i = 0; i < all.Count; i++)
            {
                IIdAsset found;
                if (all[i].TryGetAsset(id, out found) && found is T)
                {
                    asset = (T)found;
                    return true;
                }
            }
            asset = null;
            return false;
        }
    }

    #endregion
}
