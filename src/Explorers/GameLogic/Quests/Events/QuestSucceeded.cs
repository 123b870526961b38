/*
 * Quest event type for a succeeded quest, carrying only the inherited Quest.
 */
namespace Explorers.GameLogic.Quests.Events {
	public sealed class QuestSucceeded : AbstractQuestEvent {
		public QuestSucceeded() {}
	}
}
