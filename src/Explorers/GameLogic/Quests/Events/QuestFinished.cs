/*
 * Quest event type for a finished quest, carrying only the inherited Quest.
 */
namespace Explorers.GameLogic.Quests.Events {
	public sealed class QuestFinished : AbstractQuestEvent {
		public QuestFinished() {}
	}
}
