/*
 * Quest event type for a started quest, carrying only the inherited Quest.
 */
namespace Explorers.GameLogic.Quests.Events {
	public sealed class QuestStarted : AbstractQuestEvent {
		public QuestStarted() {}
	}
}
