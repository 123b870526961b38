/*
 * Static registry of active quest controllers. Starting a quest wraps its settings in a new record
 * and creates exactly one controller for that record. Progress messages go to every registered
 * controller. Random selection prefers valid quests with no running controller and falls back to
 * any valid quest.
 */
using Explorers.GameLogic.Quests.Records;
using elbeRo.Singleton;
using System.Collections.Generic;
using System.Linq;
using elbeRo.Extensions;
using elbeRo.Pooling;

namespace Explorers.GameLogic.Quests
{
	public sealed class QuestManager : AbstractSingleton<QuestManager>
	{
		/// <summary>
		/// Shared across all calls; only CreateController adds entries, and only RemoveQuest or
		/// Shutdown removes them.
		/// </summary>
		private static readonly List<QuestController> questControllers = new List<QuestController>();

		public static void Initialize(Player.IPlayer player)
		{
			Player.PlayerRecord record = player.Record;
		}

		public static void Clear()
		{
		}
		
		public static void Shutdown()
		{
			int index = questControllers.Count;
			// Walks backwards so that RemoveAt never shifts entries that have not been visited
			// yet.
			while (--index >= 0)
			{
				QuestController controller = questControllers[index];
				controller.Dispose();

				questControllers.RemoveAt(index);
			}
		}

		public static bool AddQuest(QuestRecord questRecord)
		{
			// False when the record already has a controller.
			return CreateController(questRecord) != null;
		}

		public static bool RemoveQuest(QuestController controller)
		{
			// An unregistered controller is neither disposed nor removed; the call just returns
			// false.
			bool result = questControllers.Remove(controller);
			if (result)
			{
				controller.Dispose();
			}

			return result;
		}

		public static ReportProgressResult ReportQuestProgress(QuestProgress progress)
		{
			ReportProgressResult result = ReportProgressResult.None;
			for (int i = 0; i < questControllers.Count; ++i)
			{
				QuestController controller = questControllers[i];
				// Results are merged with bitwise OR, so the total carries every outcome raised by
				// any controller.
				result |= controller.ReportProgress(progress);
			}

			// The message goes back to the pool here, so callers must not use it after this call
			// returns.
			ObjectPoolManager.ReturnObject(progress);
			return result;
		}

		public static QuestController StartQuest(QuestSettings quest)
		{
			var questRecord = new QuestRecord(quest);
			if (AddQuest(questRecord))
			{
				// Reads the controller back through the record, so this depends on the record's
				// Controller being set once its controller is created.
				questRecord.Controller.StartQuest();
				return questRecord.Controller;
			}
			
			return null;
		}
		
		public static QuestSettings GetRandomQuest()
		{
			using (CachedList<QuestSettings> cachedList = CachedList<QuestSettings>.Get())
			{
				QuestDatabase.FindAllQuests(cachedList, IsQuestValidAndNotFinished);
				if (cachedList.Count == 0)
				{
					// The fallback allows quests that already have a running controller; the list
					// is empty at this point, so no entry is duplicated.
					QuestDatabase.FindAllQuests(cachedList, questSettings => questSettings.GetIsValid());
				}

				return cachedList.RandomElement();
			}
		}

		private static bool IsQuestValidAndNotFinished(QuestSettings questSettings)
		{
			// Matches by settings reference against the record of every registered controller.
			var alreadyUsed = questControllers.FirstOrDefault(controller => questSettings == controller.Record.Settings);
			return alreadyUsed == null && questSettings.GetIsValid();
		}

		private static QuestController CreateController(QuestRecord record)
		{
			QuestController controller = null;
			// A record that is already bound to a controller gets no second one; the null result
			// tells AddQuest about that case.
			if (record.Controller == null)
			{
				controller = new QuestController(record);
				questControllers.Add(controller);
			}

			return controller;
		}
	}
}
