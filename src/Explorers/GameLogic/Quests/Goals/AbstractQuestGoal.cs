/*
 * Base for quest goal assets. Each goal holds its owning quest and a target count. A concrete goal
 * builds the persistent record that tracks progress toward that count and the runtime controller
 * that reports it.
 */
using Explorers.GameLogic.Quests.Controller;
using Explorers.GameLogic.Quests.Records;
using elbeRo.Attributes;
using elbeRo.Database;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Goals
{
	public abstract class AbstractQuestGoal : IdAsset, IQuestGoal
	{
		[SerializeField, HideInInspector] private QuestSettings quest = null;

		/// <summary>
		/// Target amount that a goal record's progress must reach; QuestGoalRecord reads it through
		/// the quest's lookup by goal id.
		/// </summary>
		[SerializeField] private int value = 1;
				
		public int Value
		{
			get { return value; }
		}

		public QuestSettings Quest
		{
			get { return quest; }
		}

		protected virtual void OnEnable()
		{
			hideFlags = HideFlags.HideInHierarchy;
		}

		/// <summary>
		/// The default is valid; CatchGoal overrides this so validity depends on player state.
		/// </summary>
		public virtual bool GetIsValid()
		{
			return true;
		}

		public abstract IQuestGoalController CreateController(QuestRecord questRecord, IQuestGoalRecord record);

		public abstract IQuestGoalRecord CreateRecord(QuestRecord questRecord);
	}
}
