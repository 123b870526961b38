/*
 * A database of BaseUpgradeSettings reached through static lookups on RuntimeDatabaseManager.
 * FindById searches the database's entries for a matching Id. The index methods read the
 * serialized UpgradeList instead.
 */
namespace Explorers.GameLogic.BaseUpgrades {
    using System;
    using elbeRo.Attributes;
    using elbeRo.Database;

    using UnityEngine;

    public class BaseUpgradeDatabase : AbstractGenericObjectDatabase<BaseUpgradeSettings> {
        [SerializeField]
        [HideInInspector]
        private BaseUpgradeReorderableList upgradeList;

        public BaseUpgradeReorderableList UpgradeList {
            get { return upgradeList; }
            set { upgradeList = value; }
        }

        public static BaseUpgradeSettings FindById(string id) {
            AbstractGenericObjectDatabase<BaseUpgradeSettings> database;

            if (RuntimeDatabaseManager.TryGetDatabase(out database)) {
                // Returns the first entry whose Id equals the argument. When no database is
                // registered, the method returns null.
                return database.FindFirst(baseUpgrade => baseUpgrade.Id.Equals(id));
            }

            return null;
        }

        public static BaseUpgradeSettings GetBaseUpgradeSettings(int index) {
            AbstractGenericObjectDatabase<BaseUpgradeSettings> database = null;
            RuntimeDatabaseManager.TryGetDatabase(out database);

            BaseUpgradeDatabase baseUpgradeDatabase = (BaseUpgradeDatabase)database;

            // Valid indices run from 0 to Count - 1. With three upgrades, index 3 or -1 returns
            // null.
            if (index >= 0 && index < baseUpgradeDatabase.UpgradeList.Count) {
                return baseUpgradeDatabase.UpgradeList[index];
            }

            return null;
        }

        public static int GetBaseUpgradeSettingsCount() {
            AbstractGenericObjectDatabase<BaseUpgradeSettings> database = null;
            RuntimeDatabaseManager.TryGetDatabase(out database);

            BaseUpgradeDatabase baseUpgradeDatabase = (BaseUpgradeDatabase)database;

            // A Unity object test, so the count is 0 when no database was found.
            if (baseUpgradeDatabase) {
                return baseUpgradeDatabase.UpgradeList.Count;
            }

            return 0;
        }
    }
}
