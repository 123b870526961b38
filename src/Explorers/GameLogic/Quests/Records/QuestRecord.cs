/*
 * Saved state of one started quest. It holds a reference to the quest's settings, one goal record
 * per goal, and a runtime controller that is not serialized. The constructor builds the goal
 * records from the settings. Later lookups match records to goals by goal id, both to check
 * success and to fill description tokens with per-goal values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Tokens;
using elbeRo.Database;
using elbeRo.Extensions;
using elbeRo.Localization;
using elbeRo.Serialization;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Records
{
	[Serializable]
	[DataContract]
	public sealed class QuestRecord : SerializedUnique
	{
		[SerializeField, DataMember] private AssetRef<QuestSettings> quest;

		/// <summary>
		/// Runtime-only link that is not serialized. QuestManager treats a non-null value as a sign
		/// that the record already has a controller.
		/// </summary>
		[NonSerialized, IgnoreDataMember]
		private QuestController controller;

		[SerializeField, DataMember] private List<QuestGoalRecord> questGoals = new List<QuestGoalRecord>();

		[IgnoreDataMember]
		public QuestSettings Settings
		{
			get { return quest; }
		}

		[IgnoreDataMember]
		public QuestController Controller
		{
			get { return controller; }
			set { controller = value; }
		}

		public bool GetIsSucceeded()
		{
			// An empty goal list counts as succeeded; the loop stops at the first unfinished goal.
			bool result = true;
			for (int i = 0; i < questGoals.Count; ++i)
			{
				result &= questGoals[i].GetIsFinished();
				if (!result) break;
			}

			return result;
		}

		public bool TryGetGoalRecord(AbstractQuestGoal goal, out QuestGoalRecord record)
		{
			record = null;
			for (int i = 0; i < questGoals.Count; ++i)
			{
				// Null records never match, and neither does a null goal, so a null goal returns
				// false.
				if (questGoals[i] != null && goal != null && questGoals[i].AssetId == goal.Id)
				{
					record = questGoals[i];
					return true;
				}
			}

			return false;
		}

		public IQuestGoalRecord CreateOrLoadGoalRecord(AbstractQuestGoal goal)
		{
			// Reuses the record that matches the goal's id; otherwise it creates one and appends
			// it so that later lookups find it.
			if (!TryGetGoalRecord(goal, out QuestGoalRecord record))
			{
				record = goal.CreateRecord(this) as QuestGoalRecord;
				questGoals.Add(record);
			}

			return record;
		}
		

		public string GetLocalizedDescription()
		{
			return LocalizeString(Settings.Description);
		}

		private string LocalizeString(string locaID)
		{
			// Each token replaces its placeholder with a value read from its target goal's record.
			// Tokens that are null, or that have no matching record, leave their placeholder in
			// the text.
			string value = Localizer.Get(locaID, null);
			
			for (int count = Settings.Tokens.Count, t = 0; t < count; t++)
			{
				AbstractToken token = Settings.Tokens[t];
				if (token != null)
				{
					if (TryGetGoalRecord(token.TargetGoal, out QuestGoalRecord record))
					{
						value = value.Substitute(token.Token, token.GetValue(record));
					}
				}
			}

			return value;
		}

		public QuestRecord(QuestSettings questSettings)
		{
			#pragma warning disable
			quest = questSettings;
			#pragma warning restore
			
			List<AbstractQuestGoal> goals = questSettings.Goals;
			for (int i = 0; i < goals.Count; ++i)
			{
				AbstractQuestGoal goal = questSettings.Goals[i];
				IQuestGoalRecord goalRecord = goal.CreateRecord(this);
				if (goalRecord != null)
				{
					// A record that is not a QuestGoalRecord is stored as null, which
					// TryGetGoalRecord skips.
					questGoals.Add(goalRecord as QuestGoalRecord);
				}
			}
		}
	}
}
