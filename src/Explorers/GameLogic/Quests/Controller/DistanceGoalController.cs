/*
 * Distance-goal controller using only the base goal-type test; the as cast passes null to the base
 * for a record that is not a QuestGoalRecord.
 */
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Records;

namespace Explorers.GameLogic.Quests.Controller {
	public sealed class DistanceGoalController : AbstractQuestGoalController<QuestGoalRecord, DistanceGoal> {
		public DistanceGoalController(QuestRecord questRecord, DistanceGoal questGoal, IQuestGoalRecord questGoalRecord) : base(questRecord, questGoal, questGoalRecord as QuestGoalRecord) {}
	}
}
