/*
 * Distance goal with no settings beyond the shared target value; it pairs a DistanceGoalController
 * with a plain QuestGoalRecord whose progress is clamped to that value.
 */
using Explorers.GameLogic.Quests.Controller;
using Explorers.GameLogic.Quests.Records;
using elbeRo.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Goals
{
	[AddComponentMenu("Distance Goal")]
	[DisallowMultipleComponent(typeof(AbstractQuestGoal))]
	public sealed class DistanceGoal : AbstractQuestGoal
	{
		public override IQuestGoalController CreateController(QuestRecord questRecord, IQuestGoalRecord record)
		{
			return new DistanceGoalController(questRecord, this, record);
		}

		public override IQuestGoalRecord CreateRecord(QuestRecord questRecord)
		{
			return new QuestGoalRecord(questRecord, this);
		}
	}
}
