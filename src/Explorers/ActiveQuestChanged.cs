/*
 * Declares a sealed runner event type that adds nothing to its quest event base class.
 */
namespace Explorers {
    namespace GameLogic {
        namespace Runner {
            namespace Events {
                public sealed class ActiveQuestChanged : Explorers.GameLogic.Quests.Events.AbstractQuestEvent {
                }
            }
        }
    }
}
