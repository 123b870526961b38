using elbeRo.Database;
using System.Collections.Generic;

namespace Explorers.GameLogic.ShowRoom
{
    /// <summary>
    /// Database for storing show room items.
    /// </summary>
    public class ShowRoomDatabase : AbstractGenericObjectDatabase<ShowRoomSettings>
    {
        [UnityEngine.SerializeField] [UnityEngine.HideInInspector]
        private ShowRoomReorderableList objectList;

        /// <summary>
        /// Gets or sets the <see cref="ShowRoomReorderableList">list</see> of objects.
        /// </summary>
        public ShowRoomReorderableList ObjectList
        {
            get { return objectList; }
            set { objectList = value; }
        }

        /// <summary>
        /// Finds an object in the database.
        /// </summary>
        /// <param name="id"> The id of the object to find. </param>
        /// <returns> The found object. </returns>
        public static ShowRoomSettings FindById(string id)
        {
            AbstractGenericObjectDatabase<ShowRoomSettings> database;
            if (RuntimeDatabaseManager.TryGetDatabase<ShowRoomSettings>(out database))
            {
                // Looks up by exact, case-sensitive string equality on Id.
                return database.FindFirst(showRoomObject => showRoomObject.Id.Equals(id));
            }
            // Null when no database of this type is registered.
            return null;
        }

        /// <summary>
        /// Gets all showroom settings.
        /// </summary>
        /// <returns> The list of showroom settings. </returns>
        public static List<ShowRoomSettings> GetAllShowRoomSettings()
        {
            var returnList = new List<ShowRoomSettings>();
            AbstractGenericObjectDatabase<ShowRoomSettings> database;
            // The result of the lookup is not checked, so a missing database or a missing
            // ObjectList will throw below.
            RuntimeDatabaseManager.TryGetDatabase<ShowRoomSettings>(out database);

            var showRoomDatabase = (ShowRoomDatabase)database;

            // The order of the ObjectList is kept, and this order decides where each toyset is
            // placed in the showroom.
            for (int i = 0; i < showRoomDatabase.ObjectList.Count; i++)
            {
                returnList.Add(showRoomDatabase.ObjectList[i]);
            }
            return returnList;
        }
    }
}
