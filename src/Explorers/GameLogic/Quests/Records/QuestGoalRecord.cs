/*
 * Persistent progress for one goal of one quest, stored as a quest reference plus the goal's id.
 * The target is looked up through the quest's settings on every read, and progress stays clamped
 * between zero and that target.
 */
using System;
using System.Runtime.Serialization;
using Explorers.GameLogic.Quests.Goals;
using elbeRo.Database;
using elbeRo.Serialization;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Records
{
	[Serializable]
	[DataContract]
	public class QuestGoalRecord : SerializedUnique, IQuestGoalRecord
	{
		[SerializeField, DataMember] private AssetRef<QuestSettings> quest;
		[SerializeField, DataMember] private string assetId;

		[SerializeField, DataMember] private int progress;

		[IgnoreDataMember]
		public string AssetId
		{
			get { return assetId; }
		}

		[IgnoreDataMember]
		public int Progress
		{
			get { return progress; }
		}

		[IgnoreDataMember]
		public int Value
		{
			get
			{
				// Searches the quest's goals by id on every read. If the goal is no longer
				// present, the value is 0, which makes GetIsFinished true.
				if (Settings.TryGetQuestGoal(assetId, out AbstractQuestGoal goal))
				{
					var value = goal.Value;
					return Mathf.RoundToInt(value);
				}

				return 0;
			}
		}

		[IgnoreDataMember]
		public QuestSettings Settings
		{
			get { return quest; }
		}
		
		public bool GetIsFinished()
		{
			return progress >= Value;
		}

		public bool ReportProgress(int progress)
		{
			// Example: progress 3 with target 5 and a report of 4 gives 7, which is clamped to 5;
			// a report of -10 gives 0. The method returns true either way.
			this.progress = Mathf.Clamp(this.progress + progress, 0, Value);
			return true;
		}
		
		/// <summary>
		/// Calls to this method and to Succeed are dropped unless DEVELOPER_CONSOLE is defined
		/// where they are called.
		/// </summary>
		[System.Diagnostics.Conditional("DEVELOPER_CONSOLE")]
		public void Restart()
		{
			progress = 0;
		}

		[System.Diagnostics.Conditional("DEVELOPER_CONSOLE")]
		public void Succeed()
		{
			progress = Value;
		}

		public QuestGoalRecord(QuestRecord quest, AbstractQuestGoal goal)
		{
			#pragma warning disable
			this.quest = quest.Settings;
			#pragma warning restore
			assetId = goal.Id;
		}
	}
}
