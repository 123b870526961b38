/*
 * Static lookup over the runtime quest database. When no such database is registered, the call
 * adds nothing and the caller's list stays as it was.
 */
using elbeRo.Database;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Explorers.GameLogic.Quests
{
	public sealed class QuestDatabase : AbstractGenericObjectDatabase<QuestSettings>
	{
		public static void FindAllQuests(IList<QuestSettings> list, Predicate<QuestSettings> predicate)
		{
			if (RuntimeDatabaseManager.TryGetDatabase(out AbstractGenericObjectDatabase<QuestSettings> database))
			{
				database.FindAll(list, predicate);
			}
		}
	}
}
