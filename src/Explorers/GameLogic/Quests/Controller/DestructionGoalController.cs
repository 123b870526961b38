/*
 * Destruction-goal controller that adds no checks, so any progress event whose goal type fits
 * DestructionGoal counts.
 */
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Records;

namespace Explorers.GameLogic.Quests.Controller {
	public sealed class DestructionGoalController : AbstractQuestGoalController<QuestGoalRecord, DestructionGoal> {
		public DestructionGoalController(QuestRecord questRecord, DestructionGoal questGoal, IQuestGoalRecord questGoalRecord) : base(questRecord, questGoal, questGoalRecord as QuestGoalRecord) {}
	}
}
