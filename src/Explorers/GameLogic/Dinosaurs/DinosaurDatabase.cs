/*
 * Object database of DinosaurSettings assets. Its static helper copies every dinosaur matching a
 * predicate into a list the caller supplies, using the database registered with
 * RuntimeDatabaseManager.
 */
#region using directives
using System;
using System.Collections.Generic;

using elbeRo.Database;
using elbeRo.Singleton;

using UnityEngine;
#endregion

namespace Explorers.GameLogic.Dinosaurs
{
    public sealed class DinosaurDatabase : AbstractGenericObjectDatabase<DinosaurSettings>
    {
		#region Constructors
		#endregion
		
		#region Methods
        public static void FindAllDinosaurs(IList<DinosaurSettings> list, Predicate<DinosaurSettings> predicate)
        {
            AbstractGenericObjectDatabase<DinosaurSettings> database;
            // When no database is registered, the list is left unchanged and the call fails
            // silently.
            if(RuntimeDatabaseManager.TryGetDatabase(out database)) {
                database.FindAll(list, predicate);
            }
        }
        #endregion
    }
}
