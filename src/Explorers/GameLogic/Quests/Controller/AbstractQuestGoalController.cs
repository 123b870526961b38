/*
 * Base for quest goal controllers: it holds the quest record, the goal definition and that goal's
 * record, and by default accepts a progress event whose goal type fits the goal's runtime type.
 */
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Records;

namespace Explorers.GameLogic.Quests.Controller {
	public abstract class AbstractQuestGoalController<TGoalRecord, TGoal> : IQuestGoalController where TGoalRecord : IQuestGoalRecord where TGoal : IQuestGoal {
		protected QuestRecord questRecord;
		protected TGoalRecord questGoalRecord;
		protected TGoal questGoal;

		public AbstractQuestGoalController(QuestRecord questRecord, TGoal questGoal, TGoalRecord questGoalRecord) {
			this.questRecord = questRecord;
			this.questGoalRecord = questGoalRecord;
			this.questGoal = questGoal;
		}

		public IQuestGoalRecord Record => questGoalRecord;

		public virtual bool CheckProgressEvent(QuestProgress progress) {
			// IsAssignableFrom means an event typed with a base goal class or interface matches
			// every goal derived from it.
			return progress.GoalType.IsAssignableFrom(questGoal.GetType());
		}
	}
}
